/*
 * Checks UI effect chains, sliding panels, popup lifetime, tiled sprite meshes and on-hit and
 * death effects by building small object trees in EngineHost.Build and moving simulated time
 * forward. Effects start one another through effectsToFollow. In the first test, the fade plays on
 * enable after a 0.1 s wait, then starts the slide, which in turn starts the effect that activates
 * a hidden object. BuildTile makes tiles from a scale and a sprite. MaxUv reads the largest UV on
 * each axis, which shows how often a sprite repeats across its mesh.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 27: visual and UI effects.
public class EffectsTests
{
	[Fact]
	public void FadeInThenSlideInEndsAtTargetsAndStartsFollowers()
	{
		Game.Setup();
		UIEffectChangeAlpha fade = null;
		UIComeFromDirection slide = null;
		GameObject shown = null;
		EngineHost.Build(() => {
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			shown = Prefabs.UIChild(canvas, "Shown");
			shown.SetActive(false);
			UIEnableGameobject enable = Prefabs.UIChild(canvas, "Enable").AddComponent<UIEnableGameobject>();
			enable.objects = new GameObject[] { shown };
			enable.enableObjects = true;

			GameObject title = Prefabs.UIChild(canvas, "Title", 200f);
			title.GetComponent<RectTransform>().anchoredPosition = new Vector2(100f, 0f);
			slide = title.AddComponent<UIComeFromDirection>();
			slide.direction = new Vector2(1f, 0f);
			slide.speed = 1.3f;
			slide.effectsToFollow = new UIEffectBase[] { enable };

			Image image = Prefabs.ImageChild(canvas, "Background");
			image.color = new Color(1f, 1f, 1f, 0f);
			fade = image.gameObject.AddComponent<UIEffectChangeAlpha>();
			fade.goalAlpha = 1f;
			fade.speed = 5f;
			fade.waitSecondsStart = 0.1f;
			fade.playOnEnable = true;
			fade.effectsToFollow = new UIEffectBase[] { slide };
		});
		RectTransform rect = slide.GetComponent<RectTransform>();
		// The slide starts at its target minus direction times 200: 100 − 1 × 200 = −100. The
		// second test fits the same pattern, with 0 − (−1) × 50 = 50.
		Assert.Equal(new Vector2(-100f, 0f), rect.anchoredPosition);

		EngineHost.StepSeconds(0.5f);
		float halfway = fade.GetComponent<Image>().color.a;
		Assert.InRange(halfway, 0.1f, 0.99f);
		// Halfway through the fade the slide has not moved yet, because it only starts after the
		// fade ends.
		Assert.Equal(-100f, rect.anchoredPosition.x);

		EngineHost.StepSeconds(3f);
		Assert.Equal(1f, fade.GetComponent<Image>().color.a);
		Assert.Equal(new Vector2(100f, 0f), rect.anchoredPosition);
		Assert.True(shown.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SlideBackGoesToItsOffscreenPlaceAndDisables()
	{
		Game.Setup();
		UIComeFromDirection slide = null;
		EngineHost.Build(() => {
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<RectTransform>();
			slide = Prefabs.UIChild(canvas, "Panel", 50f).AddComponent<UIComeFromDirection>();
			slide.direction = new Vector2(-1f, 0f);
			slide.speed = 3f;
			slide.lerp = true;
			slide.disableAfterGoingBack = true;
			slide.playOnEnable = true;
		});
		EngineHost.StepSeconds(3f);
		Assert.Equal(Vector2.zero, slide.GetComponent<RectTransform>().anchoredPosition);

		// Going back returns the panel to its off-screen start, (50, 0), and disableAfterGoingBack
		// then turns it off.
		slide.goBackToStartPosition(false);
		EngineHost.StepSeconds(3f);
		Assert.Equal(new Vector2(50f, 0f), slide.GetComponent<RectTransform>().anchoredPosition);
		Assert.False(slide.gameObject.activeSelf);
	}

	[Fact]
	public void PopupShowsItsMessageAndIsGoneAfterItsTime()
	{
		Game.Setup();
		Game.Boot();
		MainUIHandler.instance.showPopup(1f, "Hello pilot");
		Popup popup = Object.FindObjectOfType<Popup>();
		Assert.Equal("Hello pilot", popup.text.text);
		// The popup starts below full alpha, is fully shown by 0.6 s, still exists at 1.2 s and is
		// destroyed by 2.0 s.
		Assert.True(popup.canvg.alpha < 1f);

		EngineHost.StepSeconds(0.6f);
		Assert.Equal(1f, popup.canvg.alpha);
		EngineHost.StepSeconds(0.6f);
		Assert.True(popup);

		EngineHost.StepSeconds(0.8f);
		Assert.False(popup);
		Assert.Null(Object.FindObjectOfType<Popup>());
	}

	[Fact]
	public void TiledSpriteMeshHasTheTileCountItsScaleAsksFor()
	{
		Game.Setup();
		Sprite shared = new Sprite();
		TileScriptTest wide = BuildTile("Wide", shared, new Vector3(3f, 2f, 1f), true);
		TileScriptTest small = BuildTile("Small", shared, new Vector3(2f, 1f, 1f), true);
		TileScriptTest stretched = BuildTile("Stretched", shared, new Vector3(4f, 1f, 1f), false);

		// With tiling on, the UV range follows the scale, so 3 × 2 repeats the sprite three times
		// across and twice down. With tiling off, the UVs stay at (1, 1).
		Assert.Equal(new Vector2(3f, 2f), MaxUv(wide.GetComponent<MeshFilter>().mesh));
		Assert.Equal(new Vector2(2f, 1f), MaxUv(small.GetComponent<MeshFilter>().mesh));
		Assert.Equal(new Vector2(1f, 1f), MaxUv(stretched.GetComponent<MeshFilter>().mesh));
		// Six indices make a single quad, so repeats come from UVs and not from extra geometry.
		Assert.Equal(6, wide.GetComponent<MeshFilter>().mesh.triangles.Length);

		MaterialPropertyBlock block = new MaterialPropertyBlock();
		wide.GetComponent<MeshRenderer>().GetPropertyBlock(block);
		// The sprite's texture reaches the renderer through a MaterialPropertyBlock under
		// "_MainTex".
		Assert.Same(shared.texture, block.GetTexture("_MainTex"));
	}

	[Fact]
	public void AnimatedTileStepsThroughTheFramesOfItsStrip()
	{
		Game.Setup();
		TileScriptTestAnimated tile = null;
		EngineHost.Build(() => {
			GameObject go = new GameObject("Conveyor");
			go.transform.localScale = new Vector3(2f, 1f, 1f);
			tile = go.AddComponent<TileScriptTestAnimated>();
			tile.sprite = new Sprite();
			tile.amountFrames = 4;
			tile.updateInterval = 0.1f;
		});
		// With 4 frames each frame is 0.25 wide in UV, and an x scale of 2 covers two frames'
		// width. So frame 0 spans 0 to 0.5, and frame 1 spans 0.25 to 0.75.
		Assert.Equal(0.5f, MaxUv(tile.GetComponent<MeshFilter>().mesh).x, 4);
		Mesh first = tile.GetComponent<MeshFilter>().mesh;

		EngineHost.StepSeconds(0.15f);
		Assert.Equal(1, tile.currentFrame);
		// each frame's new mesh replaces the last one, which is destroyed
		Assert.False(first);
		Assert.Equal(0.75f, MaxUv(tile.GetComponent<MeshFilter>().mesh).x, 4);

		for (int i = 0; i < 100 && tile.currentFrame != 3; i++)
			EngineHost.Step();
		// From frame 3, another 0.12 s passes the 0.1 s interval and wraps back to frame 0.
		EngineHost.StepSeconds(0.12f);
		Assert.Equal(0, tile.currentFrame);
		Assert.Equal(0.5f, MaxUv(tile.GetComponent<MeshFilter>().mesh).x, 4);
	}

	[Fact]
	public void HitSpawnsItsEffectAndDamageSpriteAndDeathLeavesTheSmokeBehind()
	{
		Game.Setup();
		Game.Boot();
		Game.SelectLevel();
		Game.StartLevel();
		Sprite damaged = new Sprite();
		GameObject spark = EngineHost.Prefab("Spark");
		spark.AddComponent<ParticleSystem>();
		Hitpoints drum = null;
		Transform smoke = null;
		EngineHost.Build(() => {
			GameObject go = new GameObject("Drum");
			go.transform.position = PFGameHandler.instance.player.transform.position + new Vector3(2f, 0f, 0f);
			go.AddComponent<SpriteRenderer>().sprite = new Sprite();
			drum = go.AddComponent<Hitpoints>();
			drum.hitpoints = 4f;
			go.AddComponent<Death>();
			SpawnEffectOnHitEvent hit = go.AddComponent<SpawnEffectOnHitEvent>();
			// The spark spawns 1 unit above the drum and is destroyed 0.5 s later.
			hit.spawnEffects = new SpawnEffectOnHitEvent.Spawns[] { new SpawnEffectOnHitEvent.Spawns { objectToSpawn = spark, spawnOffset = new Vector3(0f, 1f, 0f), destroyAfter = 0.5f } };
			// The damaged sprite shows once hitpoints drop below 3; 4 − 2 = 2 triggers it.
			go.AddComponent<SpriteAfterHPChange>().spriteInfos = new SpriteAfterHPChange.SpriteInfo[] { new SpriteAfterHPChange.SpriteInfo { sprite = damaged, healthLessThan = 3f } };
			smoke = Prefabs.Child(go, "Smoke").transform;
			smoke.gameObject.AddComponent<ParticleSystem>().Play();
			// On death the smoke is detached from the drum, its particles stop, and it is
			// destroyed after 1 s.
			go.AddComponent<UnparentOnDeath>().objectsToUnparent = new UnparentOnDeath.ObjectToUnparent[] { new UnparentOnDeath.ObjectToUnparent { objectToUnparent = smoke, timeTillDestroy = 1f } };
		});
		EngineHost.Step(2);

		drum.ApplyDamage(2f, PFGameHandler.instance.player.gameObject);
		EngineHost.Step();
		GameObject effect = GameObject.Find("Spark(Clone)");
		Assert.Equal(drum.transform.position + new Vector3(0f, 1f, 0f), effect.transform.position);
		Assert.Same(damaged, drum.GetComponent<SpriteRenderer>().sprite);

		drum.ApplyDamage(5f, PFGameHandler.instance.player.gameObject);
		EngineHost.Step();
		// Five damage on the 2 hitpoints left kills the drum in this frame, while the smoke lives
		// on without a parent.
		Assert.False(drum);
		Assert.True(smoke);
		Assert.Null(smoke.parent);
		Assert.False(smoke.GetComponent<ParticleSystem>().isPlaying);
		EngineHost.StepSeconds(1.1f);
		Assert.False(smoke);
		Assert.False(effect);
	}

	private static TileScriptTest BuildTile(string name, Sprite sprite, Vector3 scale, bool canTile)
	{
		TileScriptTest tile = null;
		EngineHost.Build(() => {
			GameObject go = new GameObject(name);
			go.transform.localScale = scale;
			tile = go.AddComponent<TileScriptTest>();
			tile.sprite = sprite;
			tile.canTile = canTile;
		});
		return tile;
	}

	private static Vector2 MaxUv(Mesh mesh)
	{
		// Starting at float.MinValue lets the first UV set both maxima.
		Vector2 max = new Vector2(float.MinValue, float.MinValue);
		foreach (Vector2 uv in mesh.uv)
		{
			max = new Vector2(Mathf.Max(max.x, uv.x), Mathf.Max(max.y, uv.y));
		}
		return max;
	}
}
