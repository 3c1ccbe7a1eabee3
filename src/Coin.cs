using UnityEngine;

public class Coin : MonoBehaviour
{
    /// <summary>Coins this pickup is worth before the run's multiplier.</summary>
    public int CoinMultiplier = 1;
}
