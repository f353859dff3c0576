/*
 * Parameterless callback type for game events, raised with no arguments.
 */
using UnityEngine;

public delegate void GameEventDelegate();
