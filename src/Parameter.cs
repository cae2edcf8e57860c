/*
 * In the editor, ticking Execute copies the source's scale Factor and Speed to every other
 * RandomAnimation on a same-named object, then clears the flag.
 */
using UnityEngine;
using PRIDALIN.Tools;

public class Parameter : MonoBehaviour {
    public RandomAnimation source;
    public bool Execute;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrawGizmos()
    {
        if(Execute)
        {
            Execute = false;
            // Runs only on a gizmo redraw; FindObjectsOfType returns active objects only.
            RandomAnimation[] Samples = FindObjectsOfType<RandomAnimation>();
            for (int i = 0; i < Samples.Length; i++)
            {
                if(Samples[i]!=source)
                {
                    if(Samples[i].name == source.name)
                    {
                        Samples[i].scaleParameters.Factor = source.scaleParameters.Factor;
                        Samples[i].scaleParameters.Speed = source.scaleParameters.Speed;
                    }
                }
            }
        }
    }
}
