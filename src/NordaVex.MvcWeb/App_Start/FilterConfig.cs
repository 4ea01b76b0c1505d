/*
 * Registers MVC's HandleErrorAttribute globally, so unhandled action exceptions can render the
 * shared Error view when custom errors are on.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;

namespace NordaVex
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
