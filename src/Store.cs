using UnityEngine;
using UnityEngine.UI;

namespace Stores
{
    /// <summary>
    /// Holds one Text reference, relicText, as RelicShop does.
    /// </summary>
    public class Store : MonoBehaviour {

        public Text relicText;
    }
}
