// Stand-in for the maker's platform controller base (RalteVex.RestfulApiControllers), which is not here:
// the route and the result helpers that src/'s controllers call.
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using RalteVex.RestfulApiControllers.Exceptions;

namespace RalteVex.RestfulApiControllers
{
    [Route("api/[controller]")]
    public abstract class RestfulControllerBase<T> : ControllerBase
    {
        private readonly ILogger<T> _logger;

        protected RestfulControllerBase(ILogger<T> logger)
        {
            _logger = logger;
        }

        protected IActionResult ReturnOkResult(Func<object> result)
        {
            try
            {
                return Ok(result());
            }
            catch (Exception exception)
            {
                return CreateBaseErrorResponse(exception, null);
            }
        }

        protected IActionResult CreateBaseErrorResponse(Exception exception, object request)
        {
            _logger.LogError(exception, "Request failed: {Request}", request);
            if (exception is FasApiErrorException apiError)
            {
                return StatusCode(apiError.StatusCode, apiError.Message);
            }
            return BadRequest(exception.Message);
        }

        protected IActionResult CreateBaseErrorResponse(string message, object request)
        {
            _logger.LogError("Request failed: {Message}, {Request}", message, request);
            return BadRequest(message);
        }
    }
}

namespace RalteVex.RestfulApiControllers.Exceptions
{
    public class FasApiErrorException : Exception
    {
        public FasApiErrorException(string message, int statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }
}
