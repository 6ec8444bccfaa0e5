using BelnoFen.Motion.Intf;

namespace Motion.DMC
{    
    /// <summary>
    /// Axis motion states; only IDLE means stopped.
    /// </summary>
    public enum AxisState_DMC
    {
        /// <summary>
        /// Values follow declaration order from 0, so inserting a member shifts every later code.
        /// </summary>
        AXIS_STATE_IDLE = 0,       //0：轴处于停止状态
	    AXIS_STATE_PMOVE,          //1：对应单轴位置运动
	    AXIS_STATE_VMOVE,          //2：对应单轴速度运动
	    AXIS_STATE_HMOVE,          //3：对应单轴回零模式运动
	    AXIS_STATE_HANDWHEEL,      //4：对应单轴手轮运动
	    AXIS_STATE_PPT_PTS,        //5：对应单轴PPT运动
	    AXIS_STATE_PVT_PTS,        //6：对应单轴PVTPTS运动
	    AXIS_STATE_GEAR,           //7：主轴电子齿轮
	    AXIS_STATE_CAM,            //8：主轴电子凸轮
	    AXIS_STATE_LINE,           //9：从轴电子同步
	    AXIS_STATE_CONTINUE,       //10：连续插补速度
    }
   
}
