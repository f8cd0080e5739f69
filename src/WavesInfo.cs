/*
 * Component holding a list of float timeouts, one per wave; it also runs in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class WavesInfo : MonoBehaviour
{
    public List<float> wavesTimeouts = new List<float>();
}
