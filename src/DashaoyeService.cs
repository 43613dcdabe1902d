/*
 * Adds no members; all behaviour comes from ViewWindowService.
 */
using UnityEngine;
using UnityEngine.UI;

public class DashaoyeService : ViewWindowService {
}
