// Stand-in for Apple's Bonjour installer: installs nothing, only says that it ran and from where.
class BonjourPSSetup
{
    static void Main()
    {
        System.Console.WriteLine("BonjourPSSetup ran from " + System.AppDomain.CurrentDomain.BaseDirectory);
    }
}
