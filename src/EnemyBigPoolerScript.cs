/// <summary>
/// Awake registers this pooler in its own current, leaving EnemyPoolerScript.current to the small
/// pooler.
/// </summary>
public class EnemyBigPoolerScript : EnemyPoolerScript
{
	public static new EnemyBigPoolerScript current;

	protected override void Awake ()
	{
		current = this;
	}
}
