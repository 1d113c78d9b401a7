// Stand-in for Ultimate Mobile's in-app billing (UM_InAppPurchaseManager behind SA_Singleton).
// No store is reached: the connection succeeds, and every purchase answers unpaid (isSuccess false)
// unless a test's own call sets answerPaid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("tests")]

public class SA_Singleton<T> where T : class, new() {

	static T instance;

	public static T Instance { get { return instance ?? (instance = new T()); } }
}

public class UM_InAppProduct {

	public string id;
}

public class UM_PurchaseResult {

	public bool isSuccess;

	public UM_InAppProduct product;
}

public class UM_BillingConnectionResult {

	public bool isSuccess;
}

public class UM_InAppPurchaseManager {

	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;

	internal static bool answerPaid;

	public bool IsInited { get; private set; }

	public void Init(){
		IsInited = true;
		if (OnBillingConnectFinishedAction != null) OnBillingConnectFinishedAction(new UM_BillingConnectionResult { isSuccess = true });
	}

	public void Purchase(string productId){
		if (OnPurchaseFlowFinishedAction != null) OnPurchaseFlowFinishedAction(new UM_PurchaseResult { isSuccess = answerPaid, product = new UM_InAppProduct { id = productId } });
	}
}
