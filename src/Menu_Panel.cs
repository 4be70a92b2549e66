/*
 * Marks the menu panel; Core keeps a reference to it.
 */
using UnityEngine;

public class Menu_Panel : MonoBehaviour
{
}
