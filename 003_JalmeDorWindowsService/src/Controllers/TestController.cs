/*
 * Diagnostic endpoint that echoes its query parameter with the current UTC time, showing that the
 * web host answers.
 */
using Microsoft.AspNetCore.Mvc;

namespace JalmeDorWindowsService.Controllers;

[Route("[controller]")]
[ApiController]
public class TestController : ControllerBase
{
    [HttpGet("Test1")]
    public string Test1(string parameter1)
    {
        return "Test1 called with parameter1=" + parameter1 + " at " + DateTime.UtcNow.ToLongTimeString();
    }
}
