// Stand-in for the web site at HostUrl and TestHostUrl, which this machine cannot reach. It serves
// both addresses from the program's config file (the first argument), keeps its own accounts and
// orders in memory, and prints each request with its Cookie header.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace Host
{
    internal static class Program
    {
        private static readonly Dictionary<string, string> Accounts = new Dictionary<string, string> { { "demo", "secret" }, { "tester", "tested" } };
        private static readonly string[] NumberedFields = { "Vendor", "Purchaser", "Proprietor", "Individual", "Organisation", "BatchTitleReference" };
        private static readonly List<KeyValuePair<string, string>> Orders = new List<KeyValuePair<string, string>>();
        private static int s_lastReference;

        private static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            foreach (XElement setting in XDocument.Load(args[0]).Descendants("add"))
            {
                string key = (string)setting.Attribute("key");
                if (key == "HostUrl" || key == "TestHostUrl")
                {
                    listener.Prefixes.Add(((string)setting.Attribute("value")).TrimEnd('/') + "/");
                }
            }
            listener.Start();
            Console.WriteLine("Listening on " + string.Join(" ", listener.Prefixes));
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                Console.WriteLine("{0} {1} Cookie: {2}", request.HttpMethod, request.Url, request.Headers["Cookie"]);
                string path = request.Url.AbsolutePath;
                if (path.EndsWith("/Login.ashx", StringComparison.OrdinalIgnoreCase))
                {
                    context.Response.Redirect(new Uri(request.Url, Login(request.QueryString)).ToString());
                }
                else
                {
                    string html = path.EndsWith("/Login.aspx", StringComparison.OrdinalIgnoreCase) ? "<h1>Log in</h1>"
                        : path.EndsWith("/SecurePages/MyOrders.aspx", StringComparison.OrdinalIgnoreCase) ? MyOrders(request.QueryString["clientRef"])
                        : OrderPage(request.QueryString);
                    byte[] body = Encoding.UTF8.GetBytes("<html><body>" + html + "</body></html>");
                    context.Response.ContentType = "text/html; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// The address a login goes on to: the entry point (the order page when empty) with the
        /// retailer reference passed on, or Login.aspx for an unknown account.
        /// </summary>
        private static string Login(NameValueCollection query)
        {
            string password;
            if (!Accounts.TryGetValue(query["Username"] ?? string.Empty, out password) || password != query["Password"])
            {
                return "/Login.aspx";
            }
            string target = "/" + (string.IsNullOrEmpty(query["EntryPoint"]) ? "Order.aspx" : query["EntryPoint"]);
            string reference = query["RetailerReference"];
            return string.IsNullOrEmpty(reference) ? target : target + (target.Contains("?") ? "&" : "?") + "RetailerReference=" + HttpUtility.UrlEncode(reference);
        }

        /// <summary>
        /// The order form; its reference is the one passed, else a new one. A submitted form
        /// records the order under its client reference.
        /// </summary>
        private static string OrderPage(NameValueCollection query)
        {
            string reference = query["RetailerReference"];
            if (string.IsNullOrEmpty(reference))
            {
                reference = "WF" + (++s_lastReference).ToString("D5");
            }
            if (!string.IsNullOrEmpty(query["ClientReference"]))
            {
                Orders.Add(new KeyValuePair<string, string>(query["ClientReference"], reference));
            }
            StringBuilder form = new StringBuilder("<form method=\"get\" action=\"/Order.aspx\">");
            IEnumerable<string> ids = new[] { "ClientReference", "TitleReference", "Address" }
                .Concat(NumberedFields.SelectMany(name => Enumerable.Range(1, 4).Select(number => name + number)));
            foreach (string id in ids)
            {
                form.AppendFormat("<p>{0} <input id=\"{0}\" name=\"{0}\" /></p>", id);
            }
            form.AppendFormat("<p>Order <input id=\"RetailerReference\" name=\"RetailerReference\" value=\"{0}\" /></p>", HttpUtility.HtmlAttributeEncode(reference));
            return form.Append("<input type=\"submit\" /></form>").ToString();
        }

        private static string MyOrders(string clientReference)
        {
            StringBuilder page = new StringBuilder("<h1>My orders</h1><p>Client reference <input id=\"ClientReference\" /></p><ul>");
            foreach (KeyValuePair<string, string> order in Orders.Where(order => order.Key == clientReference))
            {
                page.AppendFormat("<li>{0}</li>", HttpUtility.HtmlEncode(order.Value));
            }
            return page.Append("</ul>").ToString();
        }
    }
}
