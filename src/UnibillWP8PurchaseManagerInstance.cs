namespace Assets.Scripts.PurchaseManager
{
	public class UnibillWP8PurchaseManagerInstance : PurchaseManagerInstance
	{
	}
}
