using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopInit : MonoBehaviour
{

    public ShopManager shopManager;
    private bool CanInitialize;
    // Start is called before the first frame update
    void Start()
    {
        
        StartCoroutine(Initialize());
        
    }
    IEnumerator Initialize()
    {
        // Readiness is checked before each attempt, so InitializePurchasing is not called again
        // once ready. Retries every 1.5 seconds with no limit.
        while (true) {
            
        if (shopManager.IsInitialized ())
            {
                print("ShopInitializer : Initialized");
                break;
            }
        shopManager.InitializePurchasing();
            yield return new WaitForSeconds(1.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
