/*
 * Depending on the chosen Operation, asks the UniBillManager singleton either to buy the product
 * whose id is in pruductId or to restore earlier transactions.
 */
using UnityEngine;
using pririTo;

namespace pririTo {
public class UniBillExecution : Execution {

	public enum Operation {
		PurchaseProduct, RestoreTransactions
	};
	
	public Operation operation;
	public string pruductId;
	
	public override void Execute ()
	{
		if (operation == Operation.PurchaseProduct) {
			Singleton<UniBillManager>.instance.PurchaseProduct (pruductId);
		}
		
		if (operation == Operation.RestoreTransactions) {
			Singleton<UniBillManager>.instance.RestoreTransactions ();
		}
	}
	
}

}
