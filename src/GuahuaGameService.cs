/*
 * Initialises every GuahuaModel with the shared data and shows each one by a finished-puzzle flag
 * in reverse order: with three models, model 0 follows flag 2 and model 2 follows flag 0.
 */
using UnityEngine;
using DG.Tweening;

public class GuahuaGameService : ViewWindowService {

    [Header("private")]
    public GuahuaModel[] guahuaModels;

    PassThreeData data;

    protected override void OpenInit ()
    {
        base.OpenInit ();

        data = PassThreeService.instance.data;

        for (int i = guahuaModels.Length-1; i >= 0; i--) {
            guahuaModels[i].init(data);
            guahuaModels[guahuaModels.Length-1-i].gameObject.SetActive(data.isGameOver_Yigijiemis[i]);
        }
    }
}
