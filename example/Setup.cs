using System.Collections;
using System.Configuration.Install;

namespace CustomActionWin
{
    // Stands in for the setup (Windows Installer): the install folder it is given becomes "targ".
    public class Setup
    {
        public static void Main(string[] args)
        {
            Installer1 installer = new Installer1();
            installer.Context = new InstallContext();
            installer.Context.Parameters["targ"] = args[0];
            IDictionary state = new Hashtable();
            installer.Install(state);
            installer.Commit(state);
        }
    }
}
