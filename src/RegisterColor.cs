/*
 * Callback signature that takes one Unity Color and returns nothing.
 */
using UnityEngine;

public delegate void RegisterColor(Color col);
