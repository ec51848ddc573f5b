/*
 * Drives the chosen local position, rotation and scale axes of its transform from an
 * AnimationCurve. Over mPlayTime seconds the curve's output is mapped onto the range from
 * mStartValue to mTargetValue. Start turns the whole component off when the curve's last key lies
 * beyond mPlayTime. Update evaluates the curve every frame and applies the value only while
 * auto-play or Play is in effect.
 */
using UnityEngine;

public class PribeLorTool : MonoBehaviour {
    private enum State : byte { Once, Loop, PingPong }
    public float mStartValue = 0.0f;
    public float mTargetValue = 1.0f;
    public float mPlayTime = 1.0f;
    public AnimationCurve mCurve;
    public bool mMovePositionX = false;
    public bool mMovePositionY = false;
    public bool mMovePositionZ = false;
    public bool mMoveRotationX = false;
    public bool mMoveRotationY = false;
    public bool mMoveRotationZ = false;
    public bool mMoveScaleX = false;
    public bool mMoveScaleY = false;
    public bool mMoveScaleZ = false;
    public bool mDir = true;
    public WrapMode mWrapMode;
    public bool mAutoPlay = true;

    private float mRunTime = 0.0f;
    private float mLastTime = 0.0f;
    private Keyframe[] mKs;
    private byte mCanRun = 0;
    private bool mRun = false;
    private float mChangeValue;
    private Quaternion mQua;

    void Start ()
    {
        // Expects at least one key, because the last key's time is taken as the curve length.
        mLastTime = mCurve[mCurve.length - 1].time;
        // Both wrap modes decide what Evaluate returns once the normalized time passes the last
        // key, which happens whenever the run lasts longer than mPlayTime.
        mCurve.postWrapMode = mWrapMode;
        mCurve.preWrapMode = mWrapMode;

        // Example: a last key at 1.0 with mPlayTime 2.0 runs, while a last key at 3.0 with
        // mPlayTime 2.0 never runs.
        if (mLastTime <= mPlayTime) {
            mCanRun = 1;
        } else {
            mCanRun = 0;
        }
        mRun = mAutoPlay;
    }
	
	void Update ()
    {
        if (mCanRun == 0) {
            return;
        }

        // lT grows past 1 after mPlayTime seconds; for example, 1.5 s of run time with mPlayTime 1
        // gives 1.5.
        float lT = mRunTime / mPlayTime;

        if (mDir)
            mChangeValue = mCurve.Evaluate(lT);
        else
            mChangeValue = mCurve.Evaluate(1.0f - lT);

        // Maps the curve value onto the start-to-target range: start 0, target 10 and a curve
        // value of 0.5 give 5.
        mChangeValue = mStartValue + mChangeValue * (mTargetValue - mStartValue);
        mRunTime += Time.deltaTime;

        // Time advances even when nothing is applied, and while mAutoPlay is set, Stop has no
        // visible effect.
        if (mAutoPlay || mRun)
            UpdateTransform();
    }

    private void UpdateTransform() {
        if (mMovePositionX) {
            transform.localPosition = new Vector3(mChangeValue, transform.localPosition.y, transform.localPosition.z);
        }

        if (mMovePositionY) {
            transform.localPosition = new Vector3(transform.localPosition.x, mChangeValue, transform.localPosition.z);
        }

        if (mMovePositionZ) {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, mChangeValue);
        }

        if (mMoveScaleX) {
            transform.localScale = new Vector3(mChangeValue, transform.localScale.y, transform.localScale.z);
        }

        if (mMoveScaleY) {
            transform.localScale = new Vector3(transform.localScale.x, mChangeValue, transform.localScale.z);
        }

        if (mMoveScaleZ) {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, mChangeValue);
        }

        if (mMoveRotationX) {
            // The other axes come from the current Euler angles, so several rotation flags are
            // applied one after another in the same frame.
            mQua = Quaternion.Euler(mChangeValue, transform.localEulerAngles.y, transform.localEulerAngles.z);
            transform.localRotation = mQua;
        }

        if (mMoveRotationY) {
            mQua = Quaternion.Euler(transform.localEulerAngles.x, mChangeValue, transform.localEulerAngles.z);
            transform.localRotation = mQua;
        }

        if (mMoveRotationZ) {
            mQua = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, mChangeValue);
            transform.localRotation = mQua;
        }
    }

    public void Play() {
        mRun = true;
    }

    public void Stop() {
        mRun = false;
    }
}
