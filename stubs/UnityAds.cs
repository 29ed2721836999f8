// Ads stand-in for Unity Ads: no ad network here; each call is logged.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
            Debug.Log("Ads: initialized " + gameId);
        }

        public static void Show(string placementId)
        {
            Debug.Log("Ads: ad shown, placement " + placementId);
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                Debug.Log("Ads: banner shown, placement " + placementId);
            }

            public static void Hide()
            {
                Debug.Log("Ads: banner hidden");
            }
        }
    }
}
