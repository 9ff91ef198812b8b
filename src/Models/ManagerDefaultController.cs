using System.Web.Mvc;

namespace Lanravia.Models
{
    /// <summary>
    /// Base of the back-office page controllers, served under /manager/{webId}/.
    /// </summary>
    public abstract class ManagerDefaultController : Controller
    {
    }
}
