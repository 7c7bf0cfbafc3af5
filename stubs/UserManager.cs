// Stand-in for the maker's platform sign-in and user manager (RalteVex.UserManager), which are not rebuilt here:
// a request names its user in the headers X-User-Guid, X-User-Name and X-User-Roles (comma-separated);
// without X-User-Guid it is anonymous.
using System;
using System.Linq;
using System.Security.Claims;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using RalteVex.Models.Users;

namespace RalteVex.UserManager
{
    public class HeaderAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public const string SchemeName = "Headers";

        public HeaderAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
            : base(options, logger, encoder)
        {
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            string guid = Request.Headers["X-User-Guid"];
            if (string.IsNullOrEmpty(guid))
            {
                return Task.FromResult(AuthenticateResult.NoResult());
            }

            var roles = Request.Headers["X-User-Roles"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var claims = roles.Select(role => new Claim(ClaimTypes.Role, role))
                .Append(new Claim(ClaimTypes.NameIdentifier, guid))
                .Append(new Claim(ClaimTypes.Name, Request.Headers["X-User-Name"].ToString()));
            var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, SchemeName));
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName)));
        }
    }

    public class AspCurrentUserService : Interfaces.IAspCurrentUserService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public AspCurrentUserService(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public CurrentUser GetCurrentUser()
        {
            var guid = GetCurrentUserGuid();
            return guid == null ? null : new CurrentUser { Guid = guid.Value, DisplayName = _httpContextAccessor.HttpContext.User.Identity?.Name };
        }

        public Guid? GetCurrentUserGuid()
        {
            var value = _httpContextAccessor.HttpContext?.User.FindFirstValue(ClaimTypes.NameIdentifier);
            return Guid.TryParse(value, out var guid) ? guid : null;
        }
    }
}

namespace RalteVex.UserManager.Interfaces
{
    public interface IAspCurrentUserService
    {
        CurrentUser GetCurrentUser();
        Guid? GetCurrentUserGuid();
    }
}
