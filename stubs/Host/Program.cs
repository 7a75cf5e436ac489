// Stand-in for the ERP program that loads the plug-in: it lends the plug-in its services, starts it,
// and, since no page engine runs here, makes the dashboard page's call named on its command line:
//   Host.exe OpenAccountSummary '<account json>' '<bank name>'    Host.exe Ongorulen toMonth    ...
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using NAF.Plugin;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Application.EnableVisualStyles();
            PluginHost.Services = new HostServices(ConfigurationManager.AppSettings["CompanyDatabase"]);
            Form dashboard = fenmeLia.Plugin.Start();
            if (args.Length > 0)
                dashboard.BeginInvoke(new Action(async () => await CallAsync(dashboard, args[0], args.Skip(1).ToArray())));
            Application.Run(dashboard);
            return 0;
        }

        /// <summary>
        /// Calls the method of the page's scripting object (window.external) as the page would,
        /// printing what it answers or throws.
        /// </summary>
        public static async Task CallAsync(Form dashboard, string method, string[] arguments)
        {
            try
            {
                object scripting = dashboard.Controls.OfType<WebBrowser>().First().ObjectForScripting;
                MethodInfo target = scripting.GetType().GetMethod(method) ?? throw new MissingMethodException(scripting.GetType().Name, method);
                object result = target.Invoke(scripting, arguments.Cast<object>().ToArray());
                if (result is Task task)
                    await task;
                Console.WriteLine(method + ": done");
            }
            catch (Exception ex)
            {
                Console.WriteLine(method + " threw: " + (ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex));
            }
        }
    }
}
