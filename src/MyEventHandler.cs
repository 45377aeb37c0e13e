/*
 * Event callback type that takes one untyped argument and returns nothing.
 */
using UnityEngine;

public delegate void MyEventHandler(object obj);
