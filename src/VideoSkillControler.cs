//录像系统：记录使用的技能及使用时间
public class VideoSkillControler
{
	public int SkillId;			//技能编号
	public float SkillTime;		//使用技能的游戏时间
}
