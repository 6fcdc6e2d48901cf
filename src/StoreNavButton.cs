/*
 * Subclass of NavButton with no members of its own, so it behaves exactly like NavButton.
 */
using UnityEngine;

public class StoreNavButton : NavButton
{
}
