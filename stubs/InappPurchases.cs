// Stand-in for the billing service, which is not rebuilt.
public class InappPurchases : UnityEngine.MonoBehaviour {}
