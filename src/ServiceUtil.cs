/*
 * Looks up an installed Windows service by its exact, case-sensitive service name (not its display
 * name), returning null when none matches or when listing the services fails.
 */
using System;
using System.ServiceProcess;

namespace CustomActionWin {
    public class ServiceUtil {
        // 得到服务基本信息
        public static ServiceController GetServiceController(string serviceName) {
            try {
                ServiceController[] services = ServiceController.GetServices();
                for (int i = 0; i < services.Length; i++) {
                    if (services[i].ServiceName == serviceName) {
                        return services[i];
                    }
                }
            } catch(Exception) {
            }
            return null;
        }
    }
}
