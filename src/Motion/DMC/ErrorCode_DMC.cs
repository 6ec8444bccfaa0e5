using BelnoFen.Motion.Intf;

namespace Motion.DMC
{
  /// <summary>
  /// Card return codes; 0 means success and any other value is an error.
  /// </summary>
  public  enum ErrorCode_DMC
    {
        ERR_NOERR = 0,       //0 命令正确执行
        ERR_UNKNOWN = 1,     //1 未知错误，函数未进入或进入指令执行前返回的错误
        ERR_PARAERR,         //2 参数错误
        ERR_TIMEOUT,         //3 接口通讯超时错误
        ERR_CONTROLLERBUSY,  //4 控制器忙
        /// <summary>
        /// Codes are not contiguous: 5, 7, 11, 13 and 15 to 19 are not defined here.
        /// </summary>
        ERR_CONTILINE=6,//连续插补数据更新失败		
        ERR_CANNOT_CONNECTETH = 8,	//联网失败
        /// <summary>
        /// Implicit values continue from the previous explicit one: HANDLEERR is 9, SENDERR 10.
        /// </summary>
        ERR_HANDLEERR,	//异常	
        ERR_SENDERR,	//发送失败	
        ERR_FIRMWAREERR	= 12,//固件错误		
        ERR_FIRMWAR_MISMATCH=14,//下载固件品牌不匹配
        //固件错误
	    ERR_FIRMWARE_INVALID_PARA_ERR = 20,//参数错误
	    ERR_FIRMWARE_STATE_ERR = 22,//状态错误
	    ERR_FIRMWARE_CARD_NOT_SUPPORT = 24,//不支持的指令
	    ERR_PASSWORD_ERR=25,//密码错误
	    /// <summary>
	    /// PASSWORD_TIMES_OUT is 26.
	    /// </summary>
	    ERR_PASSWORD_TIMES_OUT,//密码尝试次数超限
        //列表插补错误
        ERR_LIST_NUM_ERR=50,//选择的列表不存在
        ERR_LIST_NOT_OEPN, //主列表没有打开
        ERR_PARA_NOT_VALID,//主列表需要设置的坐标轴数值大于实际坐标轴数值
        ERR_LIST_HAS_OPEN,//重复打开列表
        ERR_MAIN_LIST_NOT_OPEN, //打开坐标轴列表前没有打开主列表
        ERR_AXIS_NUM_ERR,	//坐标系中选择的轴不存在
        ERR_AXIS_MAP_ARRAY_ERR,//坐标系数组错误
        ERR_MAP_AXIS_ERR,//坐标系轴错误
        ERR_MAP_AXIS_BUSY,//坐标系中轴忙	
        ERR_PARA_SET_FORBIT,//参数设置禁止
        ERR_FIFO_FULL,		//列表FIFO满	
       ERR_RADIUS_ERR,		//2D圆插补半径误差	
        ERR_MAINLIST_HAS_START, //主列表重复开启      
        ERR_ACC_TIME_ZERO,//加速度时间为0
        ERR_MAINLIST_NOT_START, //主列表未开启
    }
}
