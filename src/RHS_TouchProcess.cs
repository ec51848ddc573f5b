/*
 * Plain data types for touch input that mirror Unity's own touch phases and fields. Nothing here
 * fills or updates them.
 */
using UnityEngine;

// 一些观念：touch0为第一触摸点，坐标取值原点为左上角
// 触摸传感器会最低以5次每秒数率报告屏幕的触摸事件
// deltaTime 反映了完成触摸需要耗费的时长
// deltaPosition 反映上个坐标点到这次的变化值
#region 自定义 dyTouchPhase
public enum dyTouchPhase
{
    Began,          // A finger touched the screen.
    Moved,          // A finger moved on the screen.
    Stationary,     // A finger is touching the screen but hasn't moved.
    Ended,          // A finger was lifted from the screen. This is the final phase of a touch.
    Canceled        // The system cancelled tracking of the touch.
}

/// <summary>
/// One finger's current reading, plus the previous time and position, so the code filling it can
/// work out deltaPosition and deltaTime.
/// </summary>
public class dyTouch
{
    public int fingerId;                    // 唯一标记，同一时间指定手指，始终是此属性。
    public Vector2 position;                // 坐标位置。
    public Vector2 deltaPosition;           // 本次touch的位置减上次touch的位置差值。
    public float deltaTime;                 // 本次与上次时间增量。
    public int tapCount;                    // 触碰击打次数，多在android里用。
    public dyTouchPhase phase;              // 阶段 touch开始什么，移动什么，结束什么。

    public int curTouchTime = 0;            // 记录当前touch的时间。
    public int prevTouchTime = 0;           // 记录当前上次touch的时间。
    public Vector2 prevPosition;            // 记录上次touch的位置。
    public int endTouchTime;                // 一定时间内判定为两次touch，则touch组件结束停止，一方面反应灵敏，一方面不容易误判。
}

#endregion
