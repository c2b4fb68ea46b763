namespace evteRo.ND {
	/// <summary>
	/// These are compared against raw uint result codes from drive connection calls, so each
	/// value must equal its Win32 error code. None (0) means success.
	/// </summary>
	public enum NetDiskError : uint {
		None = 0,//没有错误
		AccessDenied = 5,//拒绝访问,可能的原因：1.网络驱动器已经连接 2.想要连接隐藏路径（类似于C$这种） 3.账户没有所访问路径的权限
		BadDevType = 66,//无效设备类型
		BadNetName = 67,//无效网络资源名
		AlreadyAssigned = 85,//网络驱动器已经被挂载
		InvalidPassword = 86,//用户名密码错误
		MoreData = 234,//此请求需要进一步的网络数据访问，通过对此问题的处理往往可以解决5错误
		BadDevice = 1200,//指定了无效的设备名
		ConnectionUnavail = 1201,//未连接该设备名
		DeviceAlreadyRemembered = 1202,//已经记录了该设备的网络连接信息
		NoNetOrBadPath = 1203,//不存在该网络资源或者资源路径不存在
		BadProvider = 1204,//指定的网络提供者不存在
		CanNotOpenProfile = 1205,//无法打开网络连接配置文件
		BadProfile = 1206,//网络连接配置文件已损坏
		NotContainer = 1207,//此路径是一个私有的内部路径，无法挂载不属于挂载点的路径
		ExtendedError = 1208,//发生扩展错误，调用GetLastError()可以得到详细信息
		NoNetwork = 1222,//没有网络存在错误
		NotConnected = 2250,//该设备不是连接进程的设备
		OpenFiles = 2401,//挂载点上有等待操作的文件，同时NetWork_CONNECT_UPDATE_PROFILE未启用
		DeviceInUse = 2404,//设备正在使用中，同时NetWork_CONNECT_UPDATE_PROFILE未启用
	};
}
