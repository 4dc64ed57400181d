/// <summary>
/// Adds nothing, so it relies only on the base Effect pooling lifecycle.
/// </summary>
public class Effect_UI_Smog : Effect
{

}
