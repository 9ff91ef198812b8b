using System.Web.Http;

namespace Lanravia.Controllers
{
    /// <summary>
    /// Base of the module's Web API controllers; their answers are ResultModel JSON.
    /// </summary>
    public abstract class MyApiController : ApiController
    {
    }
}
