using UnityEngine;

/// <summary>
/// Mission texts looked up by index, so order matters; inserting or removing entries shifts every
/// later mission.
/// </summary>
public static class TaskText {//任务表
	public static string[] taskText = new string[]{
		"Collect 500G",	//收集500金币
		"Get 1000 points",	//获得1000分
		"Pick up 2 magnet",	//拾取2个磁铁
		"Collect 200G ",	//循环收集200金币
		"Jump 20 times",	//跳跃20次
		"Pick up 2 acceleration",//拾取2个加速
		"Squat 30 times",	//下蹲30次
		"Spend 2000G",	//消费2000金币
		"Avoid the 20 fence",	//躲避20个栏杆
		"Get 6000 points",		//获得6000分
		"Collect 2500G",		//收集2500金币
		"Pick up 30 magnet",	//拾取30次磁铁
		"Buy a secret box",	//购买1个神秘箱子
		"Use an acceleration",//使用1个加速
		"Pick up 5 magnet",	//拾取5次磁铁
		"Pick up 2 acceleration",//拾取2次加速
		"40 gold coins are collected by a magnet",//磁铁吸附40个金币
		"10 seconds to end the game",//存活10秒结束游戏
		"Get 20000 points",		//获得20000分
		"Do not collect gold coins, get 4000 points", //不领取金币,获得4000分
		"Cumulative collection of 5000 gold coins",//累计领取5000金币
		"Cumulative collection of 50000 gold coins",//累计获得50000金币
		"Drill 40 times the bottom of the railing",//从栏杆下钻40次
		"A total of 5 times to pick up the magnet",//循环拾取西安铁5次
		"Accumulated 160 gold coins with a magnet",//磁铁累计吸附160金币
		"Accumulated 1600 gold coins with a magnet",//磁铁累计吸附1600金币
		"Pick up 2 magnet",	//拾取2个磁铁
		"Collect 400 gold coins",	//收集400金币
		"Accumulated 100000 points",	//循环获得100000分
		"Pick up 5 invincible props",//拾取5次无敌道具
		"Pick up 3 magnet",	//拾取3次磁铁
		"Get 50000 points",	//获得50000分
		"Spent 4000 coins",	//消费4000金币
		"Pick up 15 magnet",//拾取15次磁铁
		"Continuous pick up 2 magnet",//连续拾取2次磁铁
		"Use 5 invincible props",		//使用5次无敌道具
		"Open the chest 5 times",	//开启5次神秘箱
		"Get 250000 points",	//获得250000分
		"Buy 3 mystery boxes",	//购买3个神秘箱子
		"Accumulated 2400 gold coins with a magnet",//磁铁累计吸附2400金币
		"Avoid 80 obstacles",	//躲避80个障碍
		"Avoid 80 cars",	//躲避80个车辆
		"Consumption 8000 gold coins",//消费8000金币
		"Pick up 4 invincible props",	//拾取4次无敌道具
		"Pick up 15 invincible props",//拾取15次无敌道具
		"One time to open 8 mysterious box",//一次打开8个神秘箱
		"Collect 15000 gold coins",			//收集15000金币
		"Get 120000 points",				//获得120000分
		"Get 500000 points",//获得500000分
		"Buy 6 mystery boxes",//购买6个神秘箱子
		"Collect 750 gold coins",	//收集750 gold coins
		"1200 gold coins are collected by a magnet",	//使用磁铁吸收1200金币
		"Move 400 times in the left lane",//在左车道内移动400次
		"Move 400 times in the middle lane",//在中车道内移动400次
		"Move 400 times in the right lane",	//在右车道内移动400次
		"Avoid 30 rails",//躲避30个栏杆
		"Pick up 5 magnets",//拾取5个磁铁
		"5 seconds to end the game",//存活5秒结束游戏
		"Roll on the left lane 400 times",//在左车道内后滚翻400次
		"Tumbling 400 times in the middle of the driveway",//在中车道内后滚翻400次
		"Roll on the right lane 400 times",//在右车道内后滚翻400次
		"Pick up all the props",			//一次拾取所有道具
		"Just collect 300 gold coins",	//满金币金币300个结束游戏
		"Just collect 500 gold coins",	//满金币金币500个结束游戏
		"Just collect 800 gold coins",	//满金币金币800个结束游戏
		"Just collect 1000 gold coins",	//满金币金币1000个结束游戏
		"Jump 70 times",//跳跃70次
		"Pick up 5 magnets",//拾取5个磁铁
		"Move 100 times",//移动100次
		"Resurrection 1 times",//复活1次
		"Run in the same run for 20 secon",//同一次跑步20秒
		"Consumption 9000 gold coins",//消费金币满9000
		"Get 300000 points",//获得300000分
		"Get 25000 points on the same track",//同一次跑步获得25000分
		"Cumulative score of 5000000 points",//累计获得5000000分
		"Cumulative jump 300 times",//累计跳跃300次
		"Do not pick up props to get 120000 points",//同一次跑步不拾取道具获得120000分
		"Move 70 times",	//移动70次
		"Buy 10 mystery boxes",//购买10个神秘箱子
		"Accumulated 20000 gold",//累计金币第20000
		"Don't jump to get 25000 points",//不跳跃获得25000分
		"Pick up 20 magnets",//拾取20次磁铁
		"Don't pick up any props to get 140000 points",//不拾取任何道具取得140000分
		"Jump 400 times",	//跳跃400次
		"Don't jump to get 70000 points",	//不跳跃获得70000分
		"Buy 10 mystery boxes",//购买10个神秘箱子
		};
}
