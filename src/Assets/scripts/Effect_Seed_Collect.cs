using UnityEngine;

//收获--成功提示
public class Effect_Seed_Collect : Effect_Text_Note
{
}
