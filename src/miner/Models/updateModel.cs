using miner.Tools;
using Newtonsoft.Json;

namespace miner.Models
{
    public class updateModel
    {
        public updateModelBase[] updateModelBases { get; set; }

        /// <summary>Reads the list of versions from the service, newest first.</summary>
        public void getUpdateInfo()
        {
            try
            {
                updateModelBases = JsonConvert.DeserializeObject<updateModelBase[]>(new HttpHelper().Get(HttpHelper.ServiceUrl + "/api/update"));
            }
            catch (System.Exception e)
            {
                LogHelper.WriteLog("Check update failed: " + e.Message);
            }
        }
    }

    public class updateModelBase
    {
        public int version { get; set; }
        public string version_name { get; set; }
        public string Update_Info { get; set; }
        public string url { get; set; }
    }
}
