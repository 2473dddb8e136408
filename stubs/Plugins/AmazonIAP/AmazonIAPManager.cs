// Stand-in for the Amazon In-App Purchasing plug-in (AmazonIAPManager, the component that receives the
// store's purchase events): a billing service. It never takes a payment; the game only carries it on
// the shop's object on Amazon devices and destroys it when the shop closes (ShopScript2.OnSceneUnload).
using UnityEngine;

public class AmazonIAPManager : MonoBehaviour
{
}
