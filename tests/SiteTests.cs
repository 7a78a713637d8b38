using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// Each test uses the site that ../site.sh test starts, over HTTP, with one cookie-keeping client per user.
public class SiteTests
{
    static HttpClient Client()
    {
        return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080") };
    }

    // Posts name/value pairs; answers the path the client lands on after redirects, and that page.
    static async Task<(string Path, string Page)> Post(HttpClient c, string url, params string[] fields)
    {
        var form = Enumerable.Range(0, fields.Length / 2).Select(i => new KeyValuePair<string, string>(fields[2 * i], fields[2 * i + 1]));
        var r = await c.PostAsync(url, new FormUrlEncodedContent(form));
        return (r.RequestMessage.RequestUri.AbsolutePath, await r.Content.ReadAsStringAsync());
    }

    static async Task<string> PathOf(HttpClient c, string url)
    {
        return (await c.GetAsync(url)).RequestMessage.RequestUri.AbsolutePath;
    }

    static Task<(string Path, string Page)> SignUp(HttpClient c, string name)
    {
        return Post(c, "/Home/CustomerSignUp", "name", name, "email", name + "@example.org", "password", "pw", "contact", "555");
    }

    static async Task<HttpClient> Admin()
    {
        var c = Client();
        await SignUp(c, "admin");
        await Post(c, "/Home/LoginOK", "name", "admin", "password", "pw");
        return c;
    }

    // Adds a dish with one picture through AddItems' form; answers its Id as Menu links it.
    static async Task<int> AddDish(HttpClient admin, string name, string desc)
    {
        var form = new MultipartFormDataContent { { new StringContent(name), "name" }, { new StringContent("9"), "price" }, { new StringContent(desc), "desc" },
            { new ByteArrayContent(new byte[] { 71, 73, 70 }), "pictures", "dish.gif" }, { new StringContent("notes"), "pictures", "dish.txt" } };
        await admin.PostAsync("/Admin/SaveItem", form);
        var menu = await Client().GetStringAsync("/Home/Menu");
        return int.Parse(Regex.Matches(menu, "ImageView\\?Id=(\\d+)\">" + name + "<").Last().Groups[1].Value);
    }

    [Fact]
    public async Task SignUpChecksItsFields()
    {
        var (path, page) = await SignUp(Client(), "signup1");
        Assert.Equal("/Home/", path);
        Assert.Contains("You are signed up", page);
        (path, page) = await SignUp(Client(), "signup1");
        Assert.Equal("/Home/SignUp", path);
        Assert.Contains("taken.</p>", page);
        (_, page) = await Post(Client(), "/Home/CustomerSignUp", "name", "", "email", "", "password", "", "contact", "");
        Assert.Contains("*Username is Required", page);
        Assert.Contains("Contact No. is Required", page);
        var psql = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("psql",
            "postgresql://onlinemenu:onlinemenu@127.0.0.1/onlinemenu -tAc \"select password from users where name='signup1'\"") { RedirectStandardOutput = true });
        var stored = psql.StandardOutput.ReadToEnd().Trim();
        Assert.NotEqual("", stored);
        Assert.NotEqual("pw", stored);
    }

    [Fact]
    public async Task UserNameChecksAnswerForKnownAndUnknownNames()
    {
        var c = Client();
        await SignUp(c, "names1");
        Assert.Equal("true", await c.GetStringAsync("/Home/CheckUserName?UserName=names1"));
        Assert.Equal("false", await c.GetStringAsync("/Home/CheckUserName?UserName=names2"));
        Assert.Equal("false", await c.GetStringAsync("/Home/ValidateUserName?UserName=names1"));
        Assert.Equal("true", await c.GetStringAsync("/Home/ValidateUserName?UserName=names2"));
    }

    [Fact]
    public async Task LogInAndOut()
    {
        var admin = Client();
        await SignUp(admin, "admin");
        Assert.Equal("/Admin", (await Post(admin, "/Home/LoginOK", "name", "admin", "password", "pw")).Path);
        await admin.GetAsync("/Home/SignOut");
        Assert.Equal("/Home/Login", await PathOf(admin, "/Admin"));

        var user = Client();
        await SignUp(user, "login1");
        var (path, page) = await Post(user, "/Home/LoginOK", "name", "login1", "password", "pw");
        Assert.Equal("/Home", path);
        Assert.Contains("login1 <a href=\"/Home/SignOut\"", page);
        Assert.Equal("/Home/Login", (await Post(Client(), "/Home/LoginOK", "name", "login1", "password", "wrong")).Path);

        admin = await Admin();
        Assert.Equal("/Admin", await PathOf(admin, "/Admin"));
        await admin.GetAsync("/Admin/Logout");
        Assert.Equal("/Home/Login", await PathOf(admin, "/Admin"));
    }

    [Fact]
    public async Task AdminPagesSendGuestsToLogin()
    {
        foreach (var url in new[] { "/Admin", "/Admin/AddItems", "/Admin/OrderDetails" })
        {
            Assert.Equal("/Home/Login", await PathOf(Client(), url));
        }
        var guest = Client();
        Assert.Equal("/Home/Login", (await Post(guest, "/Admin/SaveItem", "name", "Dish4 Pie", "price", "9", "desc", "apple")).Path);
        Assert.DoesNotContain("Dish4 Pie", await guest.GetStringAsync("/Home/Menu"));
    }

    [Fact]
    public async Task AddedDishShowsWithItsPicture()
    {
        int id = await AddDish(await Admin(), "Dish5 Soup", "hot broth");
        var picture = "/Content/UploadedImg/img_" + id + "_0.gif";
        var page = await Client().GetStringAsync("/Home/ImageView?Id=" + id);
        Assert.Contains("<h2>Dish5 Soup</h2>", page);
        Assert.Contains(picture, page);
        Assert.DoesNotContain("_1.txt", page);
        Assert.Equal(new byte[] { 71, 73, 70 }, await Client().GetByteArrayAsync(picture));
        Assert.Contains(picture, await Client().GetStringAsync("/Home/Gallery1"));
    }

    [Fact]
    public async Task SearchMatchesNameAndDescription()
    {
        await AddDish(await Admin(), "Dish6 Curry", "spicy lentils");
        Assert.Contains(">Dish6 Curry<", await Client().GetStringAsync("/Home/SearchItem?searchItem=h6 Cur"));
        Assert.Contains(">Dish6 Curry<", await Client().GetStringAsync("/Home/SearchItem?searchItem=lentil"));
        Assert.Contains("No item matches", await Client().GetStringAsync("/Home/SearchItem?searchItem=nothing-like-this"));
    }

    // Orders 3 of "Dish7 Tea" and none of the other dishes, through Order's form, as a guest.
    static async Task<int> OrderTea(HttpClient admin, string name)
    {
        var guest = Client();
        var dishes = Regex.Matches(await guest.GetStringAsync("/Home/Order"), "<p>([^<]*) \\(\\d*\\) <input").Select(m => m.Groups[1].Value);
        var fields = new List<string> { "name", name, "number", "555", "email", "a@example.org", "address", "Main St" };
        fields.AddRange(dishes.SelectMany(d => new[] { "qty", d == "Dish7 Tea" ? "3" : "0" }));
        fields.AddRange(new[] { "comment", "hot" });
        Assert.Contains("waits for the restaurant's approval", (await Post(guest, "/Home/SubmitOrder", fields.ToArray())).Page);
        var index = await admin.GetStringAsync("/Admin");
        var order = Regex.Match(index, name + ",.*?/Admin/Approved/(\\d+)", RegexOptions.Singleline);
        Assert.Contains("Dish7 Tea x 3", order.Value);
        Assert.DoesNotContain("Dish7 Rice", order.Value);
        return int.Parse(order.Groups[1].Value);
    }

    [Fact]
    public async Task OrderIsApprovedOrCancelledByAdmin()
    {
        var admin = await Admin();
        await AddDish(admin, "Dish7 Rice", "white");
        await AddDish(admin, "Dish7 Tea", "green");
        int id = await OrderTea(admin, "Order7a");
        await Client().GetAsync("/Admin/Approved/" + id);
        Assert.Contains("Order7a", await admin.GetStringAsync("/Admin"));
        await admin.GetAsync("/Admin/Approved/" + id);
        Assert.DoesNotContain("Order7a", await admin.GetStringAsync("/Admin"));
        Assert.Matches("Order7a.*Dish7 Tea x 3", Regex.Replace(await admin.GetStringAsync("/Admin/OrderDetails"), "\\s+", " "));
        await admin.GetAsync("/Admin/Cancel/" + await OrderTea(admin, "Order7b"));
        Assert.DoesNotContain("Order7b", await admin.GetStringAsync("/Admin"));
        Assert.DoesNotContain("Order7b", await admin.GetStringAsync("/Admin/OrderDetails"));
        // Orders sent together each keep their own items.
        await Task.WhenAll(Enumerable.Range(0, 16).Select(i => OrderTea(admin, "Order7c" + i)));
    }

    [Fact]
    public async Task PlainPagesOpenWithTheLayout()
    {
        foreach (var url in new[] { "/", "/Home/About", "/Home/ContactUs", "/Home/fancyBox" })
        {
            var page = await Client().GetStringAsync(url);
            Assert.Contains("<h2>", page);
            Assert.Contains("href=\"/Home/Menu\"", page);
            Assert.Contains("action=\"/Home/SearchItem\"", page);
        }
    }
}
