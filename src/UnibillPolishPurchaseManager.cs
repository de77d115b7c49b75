namespace Assets.Scripts.PurchaseManager
{
	public class UnibillPolishPurchaseManager : PurchaseManagerInstance
	{
	}
}
