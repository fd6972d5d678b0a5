using UnityEngine;

/// <summary>
/// Polls the left mouse button for press, hold and release each frame.
/// </summary>
public class Draw : MonoBehaviour
{
  
    float times;
	bool starts;
    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {



         
            

		if (Input.GetMouseButtonDown(0))
		{
			
			

		}

		if (Input.GetMouseButton(0))
		{
		
		}

		if (Input.GetMouseButtonUp(0))
        {

            

        }



    }
}
