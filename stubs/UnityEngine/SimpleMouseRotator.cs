// Stand-ins for the mouse-look script and the tank level's copy of it: the game only switches them on.
using UnityEngine;

public class SimpleMouseRotator : MonoBehaviour {}

public class SimpleMouseRotator1 : MonoBehaviour {}
