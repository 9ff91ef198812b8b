using System.Security.Principal;

namespace Lanravia.Models
{
    /// <summary>
    /// The signed-in principal of a request, carrying the user model it was signed in with.
    /// </summary>
    /// <typeparam name="T">用户模型</typeparam>
    public class AuthorizeIdentity<T> : IPrincipal, IIdentity where T : class
    {
        public AuthorizeIdentity(T userModel, string name)
        {
            UserModel = userModel;
            Name = name;
        }
        public T UserModel { get; private set; }
        public string Name { get; private set; }
        public string AuthenticationType { get { return "Lanravia"; } }
        public bool IsAuthenticated { get { return UserModel != null; } }
        public IIdentity Identity { get { return this; } }
        public bool IsInRole(string role) { return false; }
    }
}
