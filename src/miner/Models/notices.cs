namespace miner.Models
{
    public class noticeModel
    {
        public noticeBase[] notice { get; set; }
    }

    public class noticeBase
    {
        public string text { get; set; }
        public string url { get; set; }
    }
}
