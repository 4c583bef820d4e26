/*
 * Plays the stages Game builds and checks, through Report lines and scene objects, enemy spawning,
 * lives and game over, saved results, tank and enemy driving and firing, shell hits, the bonus and
 * effect lifetimes. Open, Clear and Hits set up a seeded fresh level, an empty field and one frame
 * of a shell on a target. Timed results are checked on both sides of a due frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests {
	/// <summary>
	/// A fresh run, the stand-in's Random seeded so that chance (directions, fire period, bonus) comes
	/// out the same, the level after its first frame.
	/// </summary>
	static void Open(string level) {
		Game.Start();
		// Seeded before Load so the stage's scripts draw the same numbers; the one frame runs
		// their Start.
		Random.InitState(4);
		Engine.Load(level);
		Game.Step("1");
	}

	static T One<T>() where T : Component {
		// Throws when the scene holds no such component.
		return Object.FindObjectsOfType<T>()[0];
	}

	/// <summary>
	/// No enemy alive and none to come.
	/// </summary>
	static void Clear(dynamic cpu) {
		// Zero counters leave nothing to come; destroyed enemies go at the next frame's end.
		cpu.ENM1 = 0;
		cpu.ENM2 = 0;
		foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
			Object.Destroy(e.gameObject);
	}

	/// <summary>
	/// Puts a shell on the target and runs a frame; true when the shell is gone.
	/// </summary>
	static bool Hits(GameObject shell, GameObject target) {
		// The copy sits on the target's centre, a pair Contacts did not have last frame, so this
		// frame reports their first contact; copy == null holds once the copy is destroyed.
		GameObject copy = Object.Instantiate(shell, target.transform.position, Quaternion.identity);
		Game.Step("1");
		return copy == null;
	}

	[Fact]
	public void StageOneBringsEnemiesToTheFourPointsAndCountsThemDown() {
		Open("lave1");
		CPU cpu = One<CPU>();
		// Two ENM tanks at most, so ENM2 tanks take the last two points.
		Assert.Equal(new[] { cpu.pos1.position.x, cpu.pos2.position.x }, GameObject.FindGameObjectsWithTag("ENM").Select(e => e.transform.position.x));
		Assert.Equal(new[] { cpu.pos3.position.x, cpu.pos4.position.x }, GameObject.FindGameObjectsWithTag("ENM2").Select(e => e.transform.position.x));
		// Six queued and four spawned leave two to come and two images.
		Assert.Contains("to come:2 alive:4 images:2 ", Game.Step("4"));
	}

	[Fact]
	public void OnceOneKindIsUsedUpTheOtherFillsFour() {
		Game.Start();
		Engine.Load("lave1");
		CPU cpu = One<CPU>();
		// Without the seed of Open; set before the first frame, so all four points go to ENM2.
		cpu.ENM1 = 0;
		cpu.ENM2 = 6;
		Game.Step("1");
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("ENM2").Length);
	}

	[Fact]
	public void LostTanksAreReplacedWhileLivesLastThenGameOver() {
		Open("lave1");
		CPU cpu = One<CPU>();
		foreach (string lives in new[] { "1", "0" }) {
			Object.Destroy(cpu.TANK);
			// Lives go from 2 to 1 to 0, and each lost tank is replaced by a clone at postank.
			Assert.Contains("lives:" + lives + " ", Game.Step("2"));
			Assert.Equal("PICSELART--TANK1(Clone)", cpu.TANK.name);
			Assert.Equal(cpu.postank.position.x, cpu.TANK.transform.position.x);
		}
		Object.Destroy(cpu.TANK);
		// After the third loss, game over appears in frames 91 to 93.
		Assert.Contains("tank:none", Game.Step("89"));
		Assert.Contains("game over:hidden", Game.Step("1"));
		Assert.Contains("game over:shown", Game.Step("3"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ClearedStageOneSavesLivesAndStageTwoStartsFromThem() {
		Open("lave1");
		CPU cpu = One<CPU>();
		Clear(cpu);
		cpu.Health = 1;
		// The next level loads in frames 176 to 185 after clearing.
		Assert.StartsWith("lave1", Game.Step("175"));
		Assert.StartsWith("lave2 lives:1 ", Game.Step("10"));
		Assert.Equal("on", PlayerPrefs.GetString("stage2"));
	}

	[Fact]
	public void ClearedStageTwoOpensStageThreeWithoutSavingLives() {
		Open("lave2");
		Assert.Contains("lives:2 ", Game.Step("1"));
		CPU2 cpu = One<CPU2>();
		Clear(cpu);
		cpu.Health = 1;
		Assert.StartsWith("lave2", Game.Step("175"));
		Assert.StartsWith("lave3", Game.Step("10"));
		Assert.Equal("on", PlayerPrefs.GetString("stage3"));
		// h still reads 2, as it did after Start.
		Assert.Equal(2, PlayerPrefs.GetInt("h"));
	}

	[Fact]
	public void TankMovesTurnsAndFiresOneShellAPressTheWayItFaces() {
		Open("lave1");
		// From (-2.5,-5.5) each frame moves 0.05; with two keys the tank moves along both axes and
		// faces right.
		Assert.Contains("tank:(-2.45,-5.5) facing right shells: ", Game.Step("D 1"));
		Assert.Contains("tank:(-2.4,-5.45) facing right shells: ", Game.Step("W D 1"));
		Assert.Contains("tank:(-2.4,-5.4) facing up shells: ", Game.Step("W 1"));
		// Three frames of Space make one shell, as only the first frame is a key down.
		Assert.Contains("shells:yours up base", Game.Step("Space 3"));
		float y = One<bullet>().transform.position.y;
		Game.Step("1");
		Assert.Equal(y + 0.1f, One<bullet>().transform.position.y, 3);
	}

	[Fact]
	public void PlayerShellHitsWallBrickEnemiesAndBaseAndTheBaseLosesTheStage() {
		Open("lave1");
		CPU cpu = One<CPU>();
		GameObject shell = cpu.TANK.GetComponent<MOVE>().bullet;
		GameObject wall = GameObject.Find("wall"), brick = GameObject.FindWithTag("wall2"), enm = GameObject.FindWithTag("ENM"), enm2 = GameObject.FindWithTag("ENM2");
		Assert.True(Hits(shell, wall));
		Assert.True(wall != null && GameObject.Find("fier(Clone)") != null);
		Assert.True(Hits(shell, brick));
		Assert.True(brick == null);
		Assert.True(Hits(shell, enm));
		Assert.True(enm == null && GameObject.Find("fier2(Clone)") != null);
		Assert.True(Hits(shell, enm2));
		Assert.Equal(1, enm2.GetComponent<Enemy>().Health);
		Assert.True(Hits(shell, enm2));
		Assert.True(enm2 == null);
		Assert.True(Hits(shell, cpu.anim.gameObject));
		// Hits ran one frame, so game over appears 90 to 92 frames after the base is hit.
		Assert.Contains("base:hit game over:hidden", Game.Step("88"));
		Assert.Contains("game over:shown", Game.Step("3"));
		// With time stopped the enemies stand still.
		Transform enemy = One<Enemy>().transform;
		float y = enemy.position.y;
		Game.Step("10");
		Assert.Equal(y, enemy.position.y);
	}

	[Fact]
	public void EnemyShellHitsWallBrickBaseAndThePlayerClearingTheBonusFlag() {
		Open("lave1");
		CPU cpu = One<CPU>();
		GameObject shell = cpu.Enemy1.GetComponent<Enemy>().bullet, tank = cpu.TANK, brick = GameObject.FindWithTag("wall2");
		One<touch>().rewad = true;
		Assert.True(Hits(shell, tank));
		Assert.True(tank == null && !One<touch>().rewad && GameObject.Find("fier2(Clone)") != null);
		Assert.True(Hits(shell, GameObject.Find("wall")));
		Assert.True(Hits(shell, brick));
		Assert.True(brick == null);
		Assert.True(Hits(shell, cpu.anim.gameObject));
		Assert.True(cpu.anim.enabled);
	}

	[Fact]
	public void EnemyDrivesAndFiresTheWayItFacesAndTurnsOnContact() {
		Open("lave1");
		Clear(One<CPU>());
		// Placed at the top-left spawn point after the field is cleared.
		Enemy enemy = Object.Instantiate(One<CPU>().Enemy1, new Vector2(-5, 5), Quaternion.identity).GetComponent<Enemy>();
		Game.Step("1");
		// Direction is set after Start: 4 faces 0 degrees and drives down.
		enemy.Direction = 4;
		Game.Step("1");
		Vector3 start = enemy.transform.position;
		Game.Step("10");
		Assert.Equal(start.x, enemy.transform.position.x, 3);
		// 10 frames take it 0.2 down, 0.02 a frame.
		Assert.Equal(start.y - 0.2f, enemy.transform.position.y, 3);
		for (int i = 0; i < 240 && Object.FindObjectsOfType<BulletEnm>().Length == 0; i++)
			Game.Step("1");
		Assert.True((One<BulletEnm>().transform.rotation * new Vector3(1, 0, 0)).y < -0.99f);
		// At (-5,6) its 0.9 box overlaps the top wall at y 6.5: they are 0.5 apart against half
		// sizes of 0.45 and 0.5.
		enemy.transform.position = new Vector2(-5, 6);
		Game.Step("1");
		Assert.NotEqual(4, enemy.Direction);
	}

	[Fact]
	public void BonusTankFlashesUntilHitThenDropsTheBonusAtOneOfItsPoints() {
		Open("lave1");
		Game.Step("1");
		// With the seed in Open an ENM2 tank carries the bonus.
		Enemy enemy = Object.FindObjectsOfType<Enemy>().First(e => e.randomreward > 4);
		SpriteRenderer sprite = enemy.gameObject.GetComponent<SpriteRenderer>();
		Assert.Equal(0.5f, sprite.color.g);
		Game.Step("25");
		Assert.Equal(0, sprite.color.g);
		enemy.Health = 1;
		Game.Step("25");
		Assert.Equal(1, sprite.color.g);
		Vector3 bonus = GameObject.FindWithTag("re").transform.position, tank = enemy.transform.position;
		// pos are the enemy copy's own children, so they are read where the tank is now.
		Assert.Contains(enemy.pos, p => System.Math.Abs(p.position.x - bonus.x) + System.Math.Abs(p.position.y - bonus.y) < 0.5f);
		// The grid spans 1.5 each way, so the bonus lies under 2 from the tank on both axes.
		Assert.True(System.Math.Abs(bonus.x - tank.x) < 2 && System.Math.Abs(bonus.y - tank.y) < 2);
	}

	[Fact]
	public void OneBonusAtATimeAndThePlayerTakesIt() {
		Open("lave1");
		CPU cpu = One<CPU>();
		GameObject bonus = cpu.Enemy2.GetComponent<Enemy>().reward;
		Object.Instantiate(bonus, new Vector2(3, -3), Quaternion.identity);
		Game.Step("1");
		Object.Instantiate(bonus, cpu.TANK.transform.position, Quaternion.identity);
		Assert.Contains("bonuses:1 bonus flag:True", Game.Step("1"));
		Assert.Contains("bonuses:1 ", Game.Step("28"));
		// One bonus is left after the take, and it goes between 30 and 33 frames after the first
		// was placed.
		Assert.Contains("bonuses:0 ", Game.Step("3"));
	}

	[Fact]
	public void EffectsGoTwoSecondsAfterTheyAppear() {
		Open("lave1");
		GameObject spark = Object.Instantiate(One<CPU>().TANK.GetComponent<MOVE>().bullet.GetComponent<bullet>().fier, new Vector2(0, 0), Quaternion.identity);
		// Two seconds are 120 frames, so the spark is checked at 119 and 122.
		Game.Step("119");
		Assert.True(spark != null);
		Game.Step("3");
		Assert.True(spark == null);
	}
}
