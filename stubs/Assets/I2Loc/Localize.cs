// Stands in for the I2 Localization plugin's Localize component: names the term a UI object shows.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string Term;
    }
}
