/*
 * A two-joint doll leg. A press on a collider whose name contains nameStr moves to the next pose
 * id, and each shown pose sets both joint angles from arrays indexed by curID, so each array needs
 * maxID+1 entries.
 */
using UnityEngine;

public class Doll_Leg_Model : DollModel {
    //大腿
    public Transform datuiTransform;
    //小腿
    public Transform xiaotuiTransform;

    public Vector3[] datuiRotations;
    public Vector3[] xiaotuiRotations;

    public override void init(int _curId, bool _isGameOver, DollService _curDollService) {
        // setShow is virtual, so the base init already applies this class's joint angles for the
        // starting id.
        base.init(_curId, _isGameOver, _curDollService);
    }


    protected override void pressBeginEvent() {
        base.pressBeginEvent();

        if (buttonHit.transform != null && buttonHit.transform.name.Contains(nameStr)) {
            workoutNextId();
        }
    }

    public override void workoutNextId() {
        base.workoutNextId();
        setShow();
    }

    protected override void setShow() {
        base.setShow();
        datuiTransform.localEulerAngles = datuiRotations[curID];
        xiaotuiTransform.localEulerAngles = xiaotuiRotations[curID];
    }
}
