/*
 * Hint window with no members of its own, built on ViewWindowService.
 */
using UnityEngine;


public class FindYCThiShi2Service : ViewWindowService
{

}
