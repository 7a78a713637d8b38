using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

// Each test uses the site that ../site.sh test starts, over HTTP, with one cookie-keeping client per user.
public class SiteTests
{
    static HttpClient Client()
    {
        return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new System.Uri("http://127.0.0.1:8080") };
    }

    [Fact]
    public async Task StartPageShowsTheLayout()
    {
        var page = await Client().GetStringAsync("/");
        Assert.Contains("href=\"/Home/Menu\"", page);
        Assert.Contains("action=\"/Home/SearchItem\"", page);
    }
}
