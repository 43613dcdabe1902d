/*
 * Simulates a hanging rope with Verlet integration and draws it with a LineRenderer. Start lays
 * segments straight down from StartPoint. FixedUpdate advances them under gravity, then pins both
 * ends and relaxes the segment lengths 50 times. Update copies the positions into the line. Update
 * and FixedUpdate share one _time counter, so motion and redrawing both stop after _endtime
 * combined ticks.
 */
using System.Collections.Generic;
using UnityEngine;

public class RopeBridge : MonoBehaviour
{
    public Transform StartPoint;
    public Transform EndPoint;
    private LineRenderer lineRenderer;
    public int _speed;
    [Space(20)]
    public int _endtime;
    private int _time;
    /// <summary>
    /// posOld keeps the previous step's position, so velocity is the difference between the two.
    /// Starting both at the same point gives zero initial velocity.
    /// </summary>
    public struct RopeSegment
    {
        public Vector2 posNow;
        public Vector2 posOld;

        public RopeSegment(Vector2 pos)
        {
            this.posNow = pos;
            this.posOld = pos;
        }
    }

    List<RopeSegment> ropeSegments = new List<RopeSegment>();
    public float ropeSegLen = 10f;

    /// <summary>
    /// Start, Simulate and DrawRope all assume the list holds exactly this many entries.
    /// </summary>
    private int segmentLength = 35;
    public float lineWidth = 2.0f;

    private void Start()
    {
        lineRenderer = this.GetComponent<LineRenderer>();

        Vector3 ropeStartPoint = StartPoint.position;
        for (int i = 0; i < segmentLength; ++i)
        {
            // Example: a start y of 0 with ropeSegLen 10 gives y values 0, -10, and so on down to
            // -340 for the 35th segment.
            ropeSegments.Add(new RopeSegment(ropeStartPoint));
            ropeStartPoint.y -= ropeSegLen;
        }
    }

    private void Update()
    {
        if (_time < _endtime)
        {
            _time++;
            DrawRope();
        }
    }

    private void FixedUpdate()
    {
        if (_time < _endtime)
        {
            _time++;
            Simulate();
        }
    }

    private void Simulate()
    {
        Vector2 forceGravity = new Vector2(0f, -1f);

        // Starts at 1 because segment 0 is pinned. The last segment is integrated too, but
        // ApplyConstraint resets it to EndPoint.
        for (int i = 1; i < segmentLength; ++i)
        {
            RopeSegment firstSegment = ropeSegments[i];
            Vector2 velocity = firstSegment.posNow - firstSegment.posOld;
            firstSegment.posOld = firstSegment.posNow;
            firstSegment.posNow += velocity;
            // Example: with fixedDeltaTime 0.02 and _speed 50, each step adds 1 unit of downward
            // displacement, which then carries over as velocity.
            firstSegment.posNow += (forceGravity * Time.fixedDeltaTime *_speed);
            ropeSegments[i] = firstSegment;
        }

        // Fifty passes let the length corrections spread along the chain. Each pass also pins both
        // ends again.
        for (int i = 0; i < 50; ++i)
        {
            ApplyConstraint();
        }
    }


    private void ApplyConstraint()
    {
        //固定起始点
        RopeSegment firstSegment = ropeSegments[0];
        firstSegment.posNow = this.StartPoint.position;
        ropeSegments[0] = firstSegment;

        //固定结尾
        RopeSegment endSegment = ropeSegments[ropeSegments.Count - 1];
        endSegment.posNow = this.EndPoint.position;
        ropeSegments[ropeSegments.Count - 1] = endSegment;

        for (int i = 0; i < segmentLength - 1; i++)
        {
            RopeSegment firstSeg = ropeSegments[i];
            RopeSegment secondSeg = ropeSegments[i + 1];

            float dist = (firstSeg.posNow - secondSeg.posNow).magnitude;
            // Example: dist 12 with length 10 gives an error of 2 along first minus second. In the
            // inner case each point moves 1 unit toward the other.
            float error = Mathf.Abs(dist - ropeSegLen);
            Vector2 changeDir = Vector2.zero;

            if (dist > ropeSegLen)
            {
                changeDir = (firstSeg.posNow - secondSeg.posNow).normalized;
            }
            else if (dist < ropeSegLen)
            {
                changeDir = (secondSeg.posNow - firstSeg.posNow).normalized;
            }

            Vector2 changeAmount = changeDir * error;
            // Segment 0 is pinned, so for the first pair only the second point moves, by the full
            // error.
            if (i != 0)
            {
                firstSeg.posNow -= changeAmount * 0.5f;
                ropeSegments[i] = firstSeg;
                secondSeg.posNow += changeAmount * 0.5f;
                ropeSegments[i + 1] = secondSeg;
            }
            else
            {
                secondSeg.posNow += changeAmount;
                ropeSegments[i + 1] = secondSeg;
            }
        }
    }

    private void DrawRope()
    {
        float lineWidth = this.lineWidth;
        lineRenderer.startWidth = lineWidth;
        lineRenderer.endWidth = lineWidth;

        Vector3[] ropePositions = new Vector3[segmentLength];
        for (int i = 0; i < segmentLength; i++)
        {
            // Vector2 widens to a Vector3 with z set to 0, so the line lies at z 0 whatever depth
            // StartPoint has.
            ropePositions[i] = ropeSegments[i].posNow;
        }

        lineRenderer.positionCount = ropePositions.Length;
        lineRenderer.SetPositions(ropePositions);
    }
}
