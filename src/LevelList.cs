// One wave: es small and eb big opponents placed at columns w1 to w2 and rows h1 to h2 (upper
// bounds excluded).
public class Setup
{
	public int es, eb, w1, w2, h1, h2;

	public Setup (int es, int eb, int w1, int w2, int h1, int h2)
	{
		this.es = es;
		this.eb = eb;
		this.w1 = w1;
		this.w2 = w2;
		this.h1 = h1;
		this.h2 = h2;
	}
}

// The wave table: entry i is the wave brought after i tries.
public class LevelList
{
	public Setup[] Enemies;

	public LevelList (params Setup[] enemies)
	{
		Enemies = enemies;
	}

	public static LevelList[] List = new LevelList[] {
		new LevelList (new Setup (2, 0, 0, 8, 2, 6)),
		new LevelList (new Setup (3, 0, 0, 8, 2, 6)),
		new LevelList (new Setup (2, 1, 0, 8, 2, 8)),
		new LevelList (new Setup (3, 1, 0, 8, 2, 8)),
		new LevelList (new Setup (2, 0, 0, 4, 2, 5), new Setup (2, 1, 4, 8, 5, 9)),
		new LevelList (new Setup (4, 2, 0, 8, 2, 10)),
		new LevelList (new Setup (3, 1, 0, 4, 2, 6), new Setup (3, 1, 4, 8, 6, 10)),
		new LevelList (new Setup (5, 2, 0, 8, 2, 10)),
		new LevelList (new Setup (4, 3, 0, 8, 2, 12)),
		new LevelList (new Setup (6, 3, 0, 8, 2, 12)),
	};
}
