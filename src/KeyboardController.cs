/*
 * Empty component: its Start and Update do nothing, so it reads no input.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
