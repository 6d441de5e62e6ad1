/*
 * Holds an Image reference assigned in the Inspector; it has no behaviour.
 */
using UnityEngine;

public class GetGunSprite : MonoBehaviour {

    public UnityEngine.UI.Image GunImage;
   
}
