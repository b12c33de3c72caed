/*
 * Touch callback given the listener object, event data and extra arguments.
 */
using UnityEngine;

public delegate void OnTouchEventHandle(GameObject listener, object eventData, params object[] args);
