// Stand-in for the Android activity reached as UnityPlayer's currentActivity: the channel's ad and
// billing service. Each call prints one line with its name and arguments. getReward, getOrder and
// getChannel answer from the settings below; pay answers unpaid and sends nothing back.
using System;
using System.Runtime.CompilerServices;

public class UnityPlayerActivity
{
	public bool reward;
	public bool order;
	public string channel = "none";

	void Print(object arg = null, [CallerMemberName] string method = "") => Console.WriteLine("activity: " + method + "(" + arg + ")");

	public int getStatus() { Print(); return 0; }
	public bool getReward() { Print(); return reward; }
	public bool getOrder() { Print(); return order; }
	public string getChannel() { Print(); return channel; }
	public void openInsert() => Print();
	public void openInsert(int num) => Print(num);
	public void openBanner() => Print();
	public void destroyBanner() => Print();
	public void openVideo(int num) => Print(num);
	public void exit() => Print();
	public void pay(int toolId) => Print(toolId);
	public void gameOver() => Print();
	public void changeState(int num) => Print(num);
	public void setScene(int num) => Print(num);
	public void setBuDanScene(int num) => Print(num);
	public void moreGame() => Print();
	public void clickYS() => Print();
	public void showTip(string s) => Print(s);
	public void addHp() => Print();
}
