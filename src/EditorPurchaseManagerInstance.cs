/*
 * Adds nothing to PurchaseManagerInstance, so creating one also starts the store.
 */
namespace Assets.Scripts.PurchaseManager
{
	public class EditorPurchaseManagerInstance : PurchaseManagerInstance
	{
	}
}
