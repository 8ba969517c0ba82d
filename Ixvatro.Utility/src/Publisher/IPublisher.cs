namespace Ixvatro.Utility.Publisher
{
    /// <summary>
    /// Publishes generated pages under a unique id and tells where they can be found.
    /// </summary>
    public interface IPublisher
    {
        string Publish(string uniqueId, string title, string content);

        void PublishToTargetUrl(string uniqueId, string targetUrl, string title, string content);

        string GetPageUrl(string uniqueId);
    }
}
