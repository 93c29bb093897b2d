using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CG_Pull : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }

    /// <summary>
    /// Starts a new Pull every physics step while the player stays inside, so several can be
    /// running at once.
    /// </summary>
    void OnTriggerStay(Collider hit){

        if (hit.gameObject.tag == "Player")
        {
            StartCoroutine(Pull(hit));
        }  
    }

    IEnumerator Pull(Collider hit){
        SphereCollider sphere = GetComponent<SphereCollider>();
        yield return new WaitForSeconds(0.1f);
        // Moves the player a share of the way toward this object, scaled by deltaTime.
        hit.transform.position += (transform.position - hit.transform.position) * Time.deltaTime;
        hit.GetComponent<CharacterController>().center = sphere.center;
    }
}
