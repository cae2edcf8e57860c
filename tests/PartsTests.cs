using System.Linq;
using System.Reflection;
using UnityEngine;
using PRIDALIN.Promotion;
using PRIDALIN.Tools;
using Xunit;

public class PartsTests : GameTest
{
	static Transform Named(string name) => Host.Objects().First(g => g.name == name).transform;
	static bool Seen(GameObject go) => Host.Cameras().Any(c => Host.Sees(c, go));

	[Theory]
	[InlineData(720, 1280, 7.5f, 10f, 0f)]
	[InlineData(1280, 720, 17.778f, 13.333f, 1.667f)]
	public void SplashFillsPortraitAndLandscapeScreens(int width, int height, float sx, float sy, float raised)
	{
		Host.SetScreen(width, height);
		Do("wait 0.1");
		var splash = Named("Splash");
		Assert.Equal(sx, splash.localScale.x, 2);
		Assert.Equal(sy, splash.localScale.y, 2);
		Assert.Equal(100 + raised, splash.localPosition.y, 2);
		Assert.NotNull(splash.GetComponent<Renderer>().sharedMaterial.mainTexture);
	}

	// Stars jump, rotate and (the second) pulse in scale; the cloud drifts; the bars pin to the screen corners.
	[Fact]
	public void HomeDecorationsAnimateAndPinToCorners()
	{
		Home();
		var cam = UIScript.UIScriptInstance.GetComponent<Camera>();
		Assert.Equal(cam.ViewportToWorldPoint(new Vector3(1, 1, 9)), Named("CoinBar_HomeScreen").position);
		Assert.Equal(cam.ViewportToWorldPoint(new Vector3(0, 0, 9)), Named("SoundBar_HomeScreen").position);
		var stars = Host.Objects().Where(g => g.name == "Star").Select(g => g.transform).ToArray();
		var cloud = Named("Cloud");
		float x0 = cloud.position.x, minY = 0, maxY = -99, minS = 9, maxS = 0;
		for (int i = 0; i < 90; i++)
		{
			Do("wait 0.03");
			minY = System.Math.Min(minY, stars[0].position.y);
			maxY = System.Math.Max(maxY, stars[0].position.y);
			minS = System.Math.Min(minS, stars[1].localScale.x);
			maxS = System.Math.Max(maxS, stars[1].localScale.x);
		}
		Assert.InRange(minY, -6.7001f, -6.69f);
		Assert.InRange(maxY, -6.5f, -6.3999f);
		Assert.InRange(minS, 0.4f, 0.41f);
		Assert.InRange(maxS, 0.46f, 0.4801f);
		Assert.Equal(0.4f, stars[0].localScale.x);
		Assert.NotEqual(0f, stars[0].eulerAngles.y);
		Assert.Equal(x0 + 0.05f * 3, cloud.position.x, 3);
	}

	// Parameter's editor part: the editor calls OnDrawGizmos; ticking Execute copies scale Factor and Speed once.
	[Fact]
	public void ParameterCopiesScaleSettingsToSameNamedAnimations()
	{
		Home();
		var stars = Host.Objects().Where(g => g.name == "Star").Select(g => g.GetComponent<RandomAnimation>()).ToArray();
		stars[0].scaleParameters.Factor = 1.5f;
		stars[0].scaleParameters.Speed = 2;
		RandomAnimation moon = null;
		Parameter p = null;
		Host.Build(() =>
		{
			moon = new GameObject("Moon").AddComponent<RandomAnimation>();
			moon.jumpParameters = new JumpParameters();
			moon.rotateParameters = new RotateParameters();
			moon.scaleParameters = new ScaleParameters();
			p = new GameObject("Parameter").AddComponent<Parameter>();
			p.source = stars[0];
			p.Execute = true;
		});
		var gizmos = typeof(Parameter).GetMethod("OnDrawGizmos", BindingFlags.NonPublic | BindingFlags.Instance);
		gizmos.Invoke(p, null);
		Assert.False(p.Execute);
		Assert.Equal((1.5f, 2f), (stars[1].scaleParameters.Factor, stars[1].scaleParameters.Speed));
		Assert.Equal((1f, 1f), (moon.scaleParameters.Factor, moon.scaleParameters.Speed));
		stars[0].scaleParameters.Factor = 3;
		gizmos.Invoke(p, null);
		Assert.Equal(1.5f, stars[1].scaleParameters.Factor);
	}

	[Fact]
	public void RunPartsFollowSpinPickUpAndPulse()
	{
		Home();
		Do("tap btnPlay_HomeScreen", "wait 1", "touch 2");
		var car = CarMove.CarMoveInstance.car;
		var main = Camera.main.transform;
		var target = Named("CameraTarget");
		Assert.Equal(target.position.z - 22, main.position.z, 2);
		Assert.Equal(target.position.y + 10, main.position.y, 2);
		Assert.True(Vector3.Distance(target.position, main.position + main.forward * Vector3.Distance(main.position, target.position)) < 0.01f);

		var x2 = Car.CarInstance.X2Texture; // shown as a double-score pickup shows it
		x2.SetActive(true);
		Do("wait 0.5");
		Assert.Equal(50, x2.transform.eulerAngles.y, 0);
		x2.SetActive(false);

		// A dropped coin (as EnemyCar drops one) beside the car's lane: collider on while seen, off and pooled once passed.
		var cl = CreateList.Instance;
		var coin = cl.CoinList.First(c => c.GetComponent<CameraVisibleOrNot>());
		var col = coin.GetComponent<Collider>();
		for (int i = 0; i < 2; i++)
		{
			coin.transform.position = car.position + new Vector3(4, 0, 30);
			cl.CoinList.Remove(coin);
			cl.UseCoinList.Add(coin);
			coin.SetActive(true);
			Do("wait 0.1");
			Assert.True(Seen(coin) && col.enabled);
			Do("wait 2");
			Assert.False(coin.activeSelf || col.enabled);
			Assert.Contains(coin, cl.CoinList);
		}

		// A CoinX10 ahead in the lane (as the tank drops it) spins 15 degrees a frame.
		var x10 = cl.CoinX10List[0];
		x10.transform.position = car.position + new Vector3(0, 0, 20);
		x10.SetActive(true);
		Do("wait 0.03");
		Assert.Equal(15, x10.transform.eulerAngles.y, 1);

		// The new-high-score badge pulses with the high score label, and both get their scale back once out of view.
		var ui = UIScript.UIScriptInstance;
		var badge = ui.NewHScoretxt.transform;
		var high = ui.HighScoretxt.transform;
		Vector3 b0 = badge.localScale, h0 = high.localScale;
		Do("tap Pausebtn", "tap Quitbtn_PauseScreen", "wait 0.3");
		Assert.True(Seen(badge.gameObject));
		Assert.True(badge.localScale.x < b0.x - 0.0003f && high.localScale.x < h0.x - 0.0001f);
		Do("wait 1");
		Assert.True(badge.localScale.x > b0.x - 0.0004f);
		Do("back");
		Assert.Equal(new Vector3(100, -11, 0), UICamera);
		Assert.Equal((b0, h0), (badge.localScale, high.localScale));
	}

	// WebserviceDemo in a scene of its own with a more button: without the promotion it loads scene 0; with it, it shows the button with the
	// more images and opens display type one.
	[Fact]
	public void WebserviceDemoSceneShowsTheMoreButtonAndDisplayTypeOne()
	{
		GameObject more = null;
		Host.RegisterScene(2, () =>
		{
			more = new GameObject("DemoMore");
			more.AddComponent<MeshRenderer>();
			var demo = new GameObject("WebserviceDemo").AddComponent<WebserviceDemo>();
			demo.MoreBtn = more;
			demo.moreBtnRenderr = more.GetComponent<Renderer>();
		});
		Host.LoadScene(2);
		Do("wait 0.1");
		Assert.NotNull(Find<PRIDALINPromotion>());
		Home();
		Assert.NotNull(UIScript.UIScriptInstance);
		Host.LoadScene(2);
		Do("wait 0.1");
		Assert.True(more.activeSelf);
		Assert.Same(PRIDALINPromotion.Instance.GetType().GetField("m_MoreBtnMat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PRIDALINPromotion.Instance),
			more.GetComponent<Renderer>().sharedMaterial);
		Assert.NotNull(more.GetComponent<Renderer>().sharedMaterial.mainTexture);
		Do("wait 1.5");
		Assert.True(Seen("PRIDALINStartAlert_No_Btn"));
	}
}
