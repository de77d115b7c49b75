namespace Assets.Scripts.PurchaseManager
{
	public class UnibillPurchaseManagerInstance : PurchaseManagerInstance
	{
	}
}
