/*
 * Moves every child sprite onto the Bosses sorting layer at Start; offset is the model's rest
 * position.
 */
using UnityEngine;

public class BossModel : MonoBehaviour {

    public Vector3 offset;

    void Start(){
        var spr = GetComponentsInChildren<SpriteRenderer>();
        foreach(var s in spr){
            s.sortingLayerName = "Bosses";
        }
    }
}
