/*
 * Unit checks of the shared utilities, each on a fresh world or none. They cover the main-thread
 * dispatcher's queues and frame order, the object pool's reuse order and singleton lookup. They
 * also cover device size, BigInteger formatting and multiplication by doubles, the bytes a package
 * sends to the game server, and service registration.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ScottGarland;
using UnityEngine;
using UnityUtility;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void ActionFromAnotherThreadRunsOnTheMainThreadNextUpdate()
	{
		World.New();
		UnityThread.Initialize();
		int main = Environment.CurrentManagedThreadId, ranOn = 0;
		// The action is queued from a pool thread. It has not run when the queueing call returns,
		// and it runs only on the next frame, on the test's thread.
		Task.Run(() => UnityThread.ExecuteNextUpdate(() => ranOn = Environment.CurrentManagedThreadId)).Wait();
		Assert.Equal(0, ranOn);
		World.Run("frames 1");
		Assert.Equal(main, ranOn);
	}

	[Fact]
	public void HighPriorityAllAtOnceLowPriorityOneAFrameWhenNoHighRan()
	{
		World.New();
		UnityThread.Initialize();
		var ran = new List<string>();
		UnityThread.ExecuteLowPriority(() => ran.Add("low1"));
		UnityThread.ExecuteLowPriority(() => ran.Add("low2"));
		UnityThread.ExecuteNextUpdate(() => { ran.Add("high1"); UnityThread.ExecuteNextUpdate(() => ran.Add("high3")); });
		UnityThread.ExecuteNextUpdate(() => ran.Add("high2"));
		// Frame 1 runs every high-priority action, including high3 queued during it. Frame 2 has
		// none, so low1 runs. Frame 3 runs high4 and no low, and low2 needs another free frame.
		World.Run("frames 1");
		Assert.Equal(new[] { "high1", "high2", "high3" }, ran);
		World.Run("frames 1");
		UnityThread.ExecuteNextUpdate(() => ran.Add("high4"));
		World.Run("frames 1");
		Assert.Equal(new[] { "high1", "high2", "high3", "low1", "high4" }, ran);
		World.Run("frames 2");
		Assert.Equal(new[] { "high1", "high2", "high3", "low1", "high4", "low2" }, ran);
	}

	[Fact]
	public void PoolReusesFirstInFirstOutAndGrows()
	{
		World.New();
		var go = new GameObject("Pool");
		// Fields are set while the object is inactive, so the two copies made on activation
		// already use them.
		go.SetActive(false);
		var pool = go.AddComponent<GameObjectPooler>();
		ComponentScene.Set(pool, "prefab", EngineHost.NewPrefab("Bullet"));
		ComponentScene.Set(pool, "initialInstantiateAmount", 2);
		ComponentScene.Set(pool, "setInactiveOnReturn", true);
		ComponentScene.Set(pool, "setActiveOnGet", true);
		go.SetActive(true);
		Assert.Equal(2, go.transform.childCount);
		Assert.False(go.transform.GetChild(0).gameObject.activeSelf);
		var a = pool.GetPooledObject();
		var b = pool.GetPooledObject();
		var c = pool.GetPooledObject();
		Assert.Equal(3, go.transform.childCount);
		Assert.True(a.activeSelf && b.activeSelf && c.activeSelf);
		Assert.Equal(3, new HashSet<GameObject> { a, b, c }.Count);
		// Returned objects come back in return order, b before a; a pool with nothing left
		// instantiates a fourth clone.
		pool.ReturnObjectToPool(b.transform);
		pool.ReturnObjectToPool(a.transform);
		Assert.False(b.activeSelf);
		Assert.Same(b, pool.GetPooledObject());
		Assert.Same(a.transform, pool.GetPooledObjectAs<Transform>());
		Assert.Equal("Bullet(Clone)", pool.GetPooledObject().name);
		Assert.Equal(4, go.transform.childCount);
	}

	[Fact]
	public void SingletonsFoundCreatedOrRefused()
	{
		World.New();
		var own = new GameObject("Own").AddComponent<LightGameUnlockableItemController>();
		// An existing component is found. Otherwise a new object named after the type is made once
		// and reused; two instances in one scene throw.
		Assert.Same(own, LightGameUnlockableItemController.SharedInstance);
		var created = CoroutineRunner.SharedInstance;
		Assert.Equal("CoroutineRunner", created.name);
		Assert.Same(created, CoroutineRunner.SharedInstance);
		Assert.Equal("test-twitter-api-key", LightGameFrameworkSettings.Instance.twitterAPIKey);
		World.New();
		new GameObject("A").AddComponent<CoroutineRunner>();
		new GameObject("B").AddComponent<CoroutineRunner>();
		Assert.Throws<SingletonException>(() => CoroutineRunner.SharedInstance);
	}

	[Fact]
	public void PhoneByLayoutAndDiagonal()
	{
		World.New();
		bool tablet;
		Assert.True(DeviceHelper.TryCheckIsTablet(out tablet));
		Assert.False(tablet);
		// The test screen counts as a phone with a 4.0 inch diagonal, checked to two decimals.
		Assert.Equal(4.0, DeviceHelper.GetDiagonalWidthInInches(), 2);
	}

	[Fact]
	public void NumberFormats()
	{
		Assert.Equal("1,234,567", new BigInteger(1234567).FormatToString());
		// The Japanese format groups digits by 10^4.
		Assert.Equal("123万4567", new BigInteger(1234567).FormatToJapaneseString());
		var big = System.Numerics.BigInteger.Parse("123456789012345678901234567890");
		// 0.1 as a double is exactly 3602879701896397 / 2^55. The product is therefore the
		// 30-digit value times that numerator, shifted right by 55 and truncated.
		Assert.Equal((big * 3602879701896397 >> 55).ToString(), new BigInteger(big.ToString()).MultiplyWithDouble(0.1).ToString());
	}

	[Fact]
	public void FormattingAndMultiplicationEdges()
	{
		Assert.Equal("-1,234,567", new BigInteger(-1234567).FormatToString());
		Assert.Equal("123,456", new BigInteger(123456).FormatToString());
		Assert.Equal("-999", new BigInteger(-999).FormatToString());
		Assert.Equal("1億1", new BigInteger(100000001).FormatToJapaneseString());
		Assert.Equal("1億2345万", new BigInteger(123456789).FormatToJapaneseString());
		Assert.Equal("-5万", new BigInteger(-50000).FormatToJapaneseString());
		Assert.Equal("0", new BigInteger(0).FormatToJapaneseString());
		// 7 × −0.5 = −3.5 is cut toward zero to −3.
		Assert.Equal("-3", new BigInteger(7).MultiplyWithDouble(-0.5).ToString());
		Assert.Equal("300000000000000000000", new BigInteger(3).MultiplyWithDouble(1e20).ToString());
		Assert.Equal("0", new BigInteger(5).MultiplyWithDouble(0).ToString());
		// double.Epsilon is 2^−1074, so 2^1074 × 3ε is exactly 3.
		Assert.Equal("3", new BigInteger(System.Numerics.BigInteger.Pow(2, 1074).ToString()).MultiplyWithDouble(3 * double.Epsilon).ToString());
	}

	[Fact]
	public void PackageBytesReachTheGameServer()
	{
		World.New();
		// Only log text written after this point is searched, and arrival is polled for up to 5 s.
		int before = World.serverLog.ToString().Length;
		new ObjectCreatePackage(1.5f, -2f).send();
		Assert.True(SpinWait.SpinUntil(() => World.serverLog.ToString().Substring(before).Contains("package id=1 bytes=00 00 C0 3F 00 00 00 C0"), 5000), World.serverLog.ToString());
	}

	[Fact]
	public void ServicesFoundByTypeAndRemovedOnDestroy()
	{
		World.New();
		var main = new GameObject("Main");
		main.tag = "MainServices";
		var services = main.AddComponent<Services>();
		var go = new GameObject("Helpers");
		go.SetActive(false);
		var saved = go.AddComponent<LightGameSavedata>();
		var pooler = go.AddComponent<GameObjectPooler>();
		// AddToServices registers its sibling components with the MainServices-tagged Services
		// when the object activates.
		go.AddComponent<AddToServices>();
		go.SetActive(true);
		Assert.Same(saved, services.GetService<LightGameSavedata>());
		Assert.Same(pooler, Services.main.GetService(typeof(GameObjectPooler)));
		// Destroy takes effect after a frame. Afterwards the lookup returns null and logs an
		// error.
		UnityEngine.Object.Destroy(go);
		World.Run("frames 1");
		var log = World.Log(() => Assert.Null(services.GetService<LightGameSavedata>()));
		Assert.Contains("[Error] Service of type `LightGameSavedata' not found.", log);
	}
}
