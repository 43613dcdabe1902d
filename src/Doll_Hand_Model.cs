/*
 * A two-joint doll arm. A press on a collider whose name contains nameStr moves to the next pose
 * id, and each shown pose sets both joint angles from arrays indexed by curID, so each array needs
 * maxID+1 entries.
 */
using UnityEngine;

public class Doll_Hand_Model : DollModel {
    //大臂
    public Transform dabiTransform;
    //小臂
    public Transform xiaobiTransform;

    public Vector3[] dabiRotations;
    public Vector3[] xiaobiRotations;

    public override void init(int _curId, bool _isGameOver, DollService _curDollService) {
        // setShow is virtual, so the base init already applies this class's joint angles for the
        // starting id.
        base.init(_curId, _isGameOver, _curDollService);
    }


    protected override void pressBeginEvent() {
        base.pressBeginEvent();

        // Only a hit whose object name contains nameStr changes the pose; other hits are ignored.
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
        dabiTransform.localEulerAngles = dabiRotations[curID];
        xiaobiTransform.localEulerAngles = xiaobiRotations[curID];
    }
}
