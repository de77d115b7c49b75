namespace Assets.Scripts.PurchaseManager
{
	public class UnibillPremiumPurchaseManager : PurchaseManagerInstance
	{
	}
}
