using UnityEngine;
using UnityEngine.UI;

namespace Stores
{
    /// <summary>
    /// Holds one Text reference, relicText, for its panel.
    /// </summary>
    public class RelicShop : MonoBehaviour {

        public Text relicText;
    }
}
