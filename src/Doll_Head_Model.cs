/*
 * A doll head. A press whose hit name contains nameStr steps the pose id, and each shown pose sets
 * the head angle from headRotations[curID], so the array needs maxID+1 entries.
 */
using UnityEngine;

public class Doll_Head_Model : DollModel {
    //头
    public Transform headTransform;
    public Vector3[] headRotations;

    public override void init(int _curId, bool _isGameOver, DollService _curDollService) {
        base.init(_curId, _isGameOver, _curDollService);
    }


    protected override void pressBeginEvent() {
        base.pressBeginEvent();

        if (buttonHit.transform != null&&buttonHit.transform.name.Contains(nameStr)) {
            workoutNextId();
        }
    }

    public override void workoutNextId() {
        base.workoutNextId();
       setShow();
    }

    protected override void setShow () {
        base.setShow();
        headTransform.localEulerAngles = headRotations[curID];
    }
}
