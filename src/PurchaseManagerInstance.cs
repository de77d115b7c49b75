namespace Assets.Scripts.PurchaseManager
{
	/// <summary>
	/// Starts the store on creation; purchases are restored through it.
	/// </summary>
	public class PurchaseManagerInstance
	{
		public PurchaseManagerInstance()
		{
			Unibiller.Initialise();
		}

		public void RestorePurchases()
		{
			Unibiller.restoreTransactions();
		}
	}
}
