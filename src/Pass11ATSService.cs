/*
 * Adds nothing to ViewWindowService; all behaviour comes from the base window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Pass11ATSService : ViewWindowService
{
}
