/// <summary>
/// Points for each kind of prey, added to the score on a bite.
/// </summary>
public class Scoring
{
	public static int CHICKENScore = 10;
	public static int RabbitScore = 10;
	public static int GOATScore = 20;
	public static int SheepScore = 20;
	public static int StagScore = 30;
	public static int DeerScore = 30;
	public static int FoxScore = 40;
	public static int CowScore = 40;
	public static int ZebraScore = 50;
	public static int BearScore = 100;
	public static int ElephantScore = 100;
}
