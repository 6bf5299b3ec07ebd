// Stands in for Unity Ads' PlacementState: whether a placement has an ad to show.
namespace UnityEngine.Advertisements
{
    public enum PlacementState
    {
        Ready,
        NotAvailable,
    }
}
