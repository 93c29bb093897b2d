/*
 * Makes a platform vanish after the player touches it, then return later. Entering the trigger
 * disables that trigger so only one cycle runs at a time. A chain of coroutines then fires the
 * Fadeout, Fade and Materialize animator triggers. It turns the model's solid collider off after
 * fadeTime seconds in total, and turns it back on together with the trigger reapear seconds later.
 * With fadeTime 1 and reapear 3, Fade fires at 0.85 s, the collider drops at 1.0 s and returns at
 * 4.0 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GK_CrumblingPlat : MonoBehaviour
{
    private Collider col;
    private Collider trigger;

    private MeshRenderer mesh;
    private Animator animator;
    [SerializeField]
    private GameObject model;

    [SerializeField]
    private float fadeTime;
    [SerializeField]
    private float reapear;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        trigger = transform.GetComponent<Collider>();
        col = model.transform.GetComponent<Collider>();
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            trigger.enabled = false;
            animator.SetTrigger("Fadeout");
            StartCoroutine(FadeOut());
        }
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(fadeTime - 0.15f);
        animator.SetTrigger("Fade");
        StartCoroutine(Faded());
    }

    IEnumerator Faded()
    {
        yield return new WaitForSeconds(0.15f);
        col.enabled = false;
        StartCoroutine(Materialize());
    }

    IEnumerator Materialize()
    {
        yield return new WaitForSeconds(reapear);
        animator.SetTrigger("Materialize");
        trigger.enabled = true;
        col.enabled = true;
    }
}
