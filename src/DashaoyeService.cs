using UnityEngine;
using UnityEngine.UI;
using RedBlueGames;
using SimpleJSON;

/// <summary>
/// All behaviour comes from ViewWindowService.
/// </summary>
public class DashaoyeService : ViewWindowService {
}
