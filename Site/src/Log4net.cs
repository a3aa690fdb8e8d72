/// <summary>
/// Log4net 的摘要说明
/// </summary>
public class Log4net
{
    public static readonly log4net.ILog log = log4net.LogManager.GetLogger("Ali");

    static Log4net()
    {
        string path;

        // Inside an ASP.NET request, MapPath resolves the config relative to that request's path;
        // with no current request, it falls back to the application base directory.
        if (null != System.Web.HttpContext.Current)
        {
            path = System.Web.HttpContext.Current.Server.MapPath("log4net.config");
        }
        else
        {
            path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log4net.config");  
        }

        // The static constructor runs once per AppDomain, so log4net is configured before the
        // class's members are first used.
        log4net.Config.DOMConfigurator.Configure(new System.IO.FileInfo(path));
    }
}
