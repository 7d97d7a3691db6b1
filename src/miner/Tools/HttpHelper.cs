using System.Configuration;
using System.Net;
using System.Text;

namespace miner.Tools
{
    public class HttpHelper
    {
        /// <summary>The program's web service, from App.config.</summary>
        public static string ServiceUrl => ConfigurationManager.AppSettings["ServiceUrl"];

        public string Get(string url)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }

        public string Post(string url, string json)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(url, json);
            }
        }
    }
}
