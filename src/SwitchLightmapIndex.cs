/*
 * On enable, assigns the serialized lightmap index to this object's Renderer.
 */
using UnityEngine;

#pragma warning disable 618


public class SwitchLightmapIndex : MonoBehaviour 
{
    [SerializeField]
    private int indexLightmap;

	void OnEnable() 
    {
        GetComponent<Renderer>().lightmapIndex = indexLightmap;
    }
}
