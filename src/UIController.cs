/*
 * Empty component: Start and Update do no work.
 */
using UnityEngine;
using DG.Tweening;

public class UIController : MonoBehaviour {

    void Start()
    {
    }
    void Update()
    {
    }

}
