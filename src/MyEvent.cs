/*
 * Serializable UnityEvent whose listeners receive a GameObject and a string.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class MyEvent : UnityEvent<GameObject, string>
{

}
