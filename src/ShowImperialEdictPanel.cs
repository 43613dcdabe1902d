/*
 * Window type that adds nothing to what ViewWindowService provides.
 */
using UnityEngine;

public class ShowImperialEdictPanel : ViewWindowService
{

}
