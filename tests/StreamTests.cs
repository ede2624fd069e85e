/*
 * Checks stream playback from CSV data. A hub parses the file into a grid of cells, and each
 * stream renderer walks its stream's rows one per frame, moving its transform and colouring its
 * particles by velocity. StreamScene builds a controller whose band colours carry their scale
 * position in the red channel. Stream adds a renderer with its particle components, and Play loads
 * the scene and then sets the static system and vis selections. Each test runs frames and reads
 * position, colour and emission to check spawning, colour bands, smoke looping, scaling,
 * mirroring, dormancy and rewinding.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StreamTests
{
	// Colours whose red channel tells the place on the scale: low 0, mid 1, midHigh 2, high 3.
	static SceneCtrl StreamScene(string csv)
	{
		Scene.New();
		SceneCtrl ctrl = Scene.Ctrl();
		ctrl.mapOverride = true;
		// The system, mode and vis start selections all share one active button.
		ctrl.startSystemButton = ctrl.startModeButton = ctrl.startVisButton = Scene.Button(active: true).gameObject;
		(ctrl.cLowSet, ctrl.cMidSet, ctrl.cMidHighSet, ctrl.cHighSet) = (new Color(0, 0, 0, 1), new Color(1, 0, 0, 1), new Color(2, 0, 0, 1), new Color(3, 0, 0, 1));
		ctrl.startHUB = Scene.Obj("Hub");
		ctrl.startHUB.AddComponent<CSV_Hub>().csvFile = new TextAsset(csv);
		return ctrl;
	}

	static CSV_StreamLineRenderer Stream(int number, int mirrored = 1)
	{
		GameObject go = Scene.Obj("Stream");
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticleSystemRenderer>();
		// The grey baseColor is what smoke mode paints with, and mirrored -1 makes a twin whose z
		// is negated.
		CSV_StreamLineRenderer stream = go.AddComponent<CSV_StreamLineRenderer>();
		(stream.streamNumber, stream.mirrored, stream.baseColor) = (number, mirrored, new Color(0.5f, 0.5f, 0.5f, 1));
		(stream.streamMat, stream.smokeMat) = (new Material(), new Material());
		return stream;
	}

	// Loads the scene with a system chosen and this vis type; streams come on in the second frame.
	static void Play(int visType)
	{
		Scene.Load();
		(SceneCtrl.systemType, SceneCtrl.visType) = (0, visType);
	}

	static ParticleSystem Particles(CSV_StreamLineRenderer stream) => stream.GetComponent<ParticleSystem>();

	[Fact]
	public void HubReadsTheStreamFileIntoItsGrid()
	{
		Scene.New();
		CSV_Hub hub = Scene.Add<CSV_Hub>();
		hub.csvFile = new TextAsset(Scene.StreamsCsv);
		Scene.Load();

		// Stream 0 starts at row 0, stream 1 at row 5 and stream 2 at row 9, so the 15 lines split
		// 5, 4 and 6. The grid is indexed column first, since column 0 of row 9 holds the id 2.
		Assert.Equal(15, hub.lineMax);
		Assert.Equal(3, hub.streamCountTotal);
		Assert.Equal(new[] { 0, 5, 9 }, hub.rowNumber);
		Assert.Equal("2", hub.grid[0, 9]);
		Assert.Equal("-3", hub.grid[4, 9]);
		Assert.Equal("20.9", hub.grid[6, 14]);
	}

	[Fact]
	public void AStreamWalksItsRowsOneAFrameColouredByVelocity()
	{
		StreamScene(Scene.StreamsCsv);
		CSV_StreamLineRenderer stream = Stream(1);
		Play(0);
		// Two frames pass before streams come on. Each later frame moves the stream to its next
		// row and recolours it from that row's velocity.
		Scene.Run(2);
		foreach ((Vector3 point, float colour) in new[] { (new Vector3(5, 2, -4), 40 / 150f), (new Vector3(2, 2.4f, -5.5f), 0.8f), (new Vector3(-1, 2.8f, -7), 1 + 50 / 60f) })
		{
			Scene.Run();
			Assert.True(Particles(stream).emission.enabled);
			Assert.Equal(point, stream.transform.position);
			Assert.Equal(colour, Particles(stream).main.startColor.r, 0.0001);
		}
		// Stream 1 has four rows (5 to 8). This frame sets the fourth row's colour, but it also
		// turns emission off and puts the transform back on the first point.
		Scene.Run();
		Assert.Equal(2 + 80 / 90f, Particles(stream).main.startColor.r, 0.0001);
		Assert.False(Particles(stream).emission.enabled);
		Assert.Equal(new Vector3(5, 2, -4), stream.transform.position);
	}

	[Fact]
	public void EditorStreamSpawnSpawnsEveryNthStreamWithMirroredTwins()
	{
		StreamScene(Scene.StreamsCsv);
		GameObject prefabs = Scene.Obj("Prefabs");
		prefabs.SetActive(false);
		GameObject hub = Scene.Obj("Stream hub");
		hub.AddComponent<StreamHUB>();
		hub.transform.SetParent(prefabs.transform);
		CSV_StreamLineRenderer prefab = Stream(0);
		prefab.transform.SetParent(prefabs.transform);
		EditorStreamSpawn spawn = Scene.Add<EditorStreamSpawn>();
		(spawn.streamHUB, spawn.streamLine, spawn.streamsToSpawn, spawn.streamIncrement, spawn.mirror) = (hub, prefab.gameObject, 5, 2, true);
		Play(0);
		Scene.Run(3);

		// The prefab sits under an inactive parent, so FindObjectsOfType sees only the spawned
		// copies. Five streams stepped by two give numbers 0, 2 and 4, each followed by its
		// mirrored twin.
		CSV_StreamLineRenderer[] spawned = Object.FindObjectsOfType<CSV_StreamLineRenderer>();
		Assert.Equal(new[] { 0, 0, 2, 2, 4, 4 }, spawned.Select(s => s.streamNumber));
		Assert.Equal(new[] { 1, -1, 1, -1, 1, -1 }, spawned.Select(s => s.mirrored));
		// Only the spawned hub copy is found, and it counts three streams and three twins.
		StreamHUB copy = Object.FindObjectsOfType<StreamHUB>().Single();
		Assert.Equal((3, 3), (copy.streamlineCount, copy.streamlineMirroredCount));
		// The file holds only streams 0 to 2, so stream 4 has no rows and is dormant.
		Assert.All(spawned, s => Assert.Equal(s.streamNumber == 4, s.isDormant));
		// The twin of stream 0 stands on the first point (-10, 1, -2) with z negated.
		Assert.Equal(new Vector3(-10, 1, 2), spawned[1].transform.position);
	}

	[Fact]
	public void ColourBandsOfTheVelocityAndFlattenedScales()
	{
		// Stream 0 is read on the velocity scale and stream 1 on the flattened one. Each middle
		// row sits halfway into its band, giving 0.5, 1.5 and 2.5. The outer rows land on the end
		// colours 0 and 3, so -5 and 400 are held at the ends of the velocity scale.
		string bands = "id,x,y,z,V\n0,1,0,0,-5\n0,2,0,0,75\n0,3,0,0,180\n0,4,0,0,255\n0,5,0,0,400\n"
			+ "1,1,0,0,0\n1,2,0,0,45\n1,3,0,0,117.5\n1,4,0,0,172.5\n1,5,0,0,250\n";
		foreach ((int number, bool flattened) in new[] { (0, false), (1, true) })
		{
			// Each pass builds a fresh scene, then sets the flag on its controller.
			StreamScene(bands).velocityScaleOverideSet = flattened;
			CSV_StreamLineRenderer stream = Stream(number);
			Play(0);
			Scene.Run(2);
			foreach (float expected in new[] { 0, 0.5f, 1.5f, 2.5f, 3 })
			{
				Scene.Run();
				Assert.Equal(expected, Particles(stream).main.startColor.r, 0.0001);
			}
		}
	}

	[Fact]
	public void SmokeLoopsInItsBaseColourWhereStreamlinesStopAtTheEnd()
	{
		foreach (bool smoke in new[] { true, false })
		{
			StreamScene(Scene.StreamsCsv);
			CSV_StreamLineRenderer stream = Stream(1);
			Play(smoke ? 2 : 0);
			// Two start frames and four rows take stream 1 past its end. Two more frames show
			// smoke looped round to its second point, while a streamline has stopped at its first
			// point.
			Scene.Run(2 + 4 + 2);
			ParticleSystem particles = Particles(stream);
			Assert.Equal(smoke, particles.emission.enabled);
			Assert.Equal(smoke ? new Vector3(2, 2.4f, -5.5f) : new Vector3(5, 2, -4), stream.transform.position);
			Assert.Equal(smoke, particles.main.startColor.Equals(stream.baseColor));
			// Smoke uses lifetime 5 and radius 0.5 against 10000 and 0.01 for streamlines, and it
			// swaps in the smoke material for the stream material.
			Assert.Equal(smoke ? (5, 0.5f) : (10000, 0.01f), (particles.main.startLifetime, particles.shape.radius));
			Assert.Same(smoke ? stream.smokeMat : stream.streamMat, stream.GetComponent<ParticleSystemRenderer>().material);
		}
	}

	[Fact]
	public void StreamsArePlacedScaledAndMirroredOrStayDormant()
	{
		SceneCtrl ctrl = StreamScene(Scene.StreamsCsv);
		// Scale 0.5 halves each point. After four frames stream 0 is at row 1, which is (-12.5,
		// 1.5, -2.5) unscaled as the rewind test shows, so it reads (-6.25, 0.75, -1.25). Its twin
		// flips z to 1.25.
		ctrl.scaleSet = 0.5f;
		GameObject more = Scene.Obj("Hub");
		more.AddComponent<CSV_Hub>().csvFile = new TextAsset(Scene.StreamsCsv + "3,2,2,2,0\n3,4,4,4,0\n3,6,6,6,0\n");
		// Stream 3 exists only in the second hub's file, so while the start hub is active it stays
		// dormant at the origin with emission off.
		CSV_StreamLineRenderer stream = Stream(0), twin = Stream(0, -1), extra = Stream(3);
		Play(0);
		Scene.Run(4);
		Assert.Equal(new Vector3(-6.25f, 0.75f, -1.25f), stream.transform.position);
		Assert.Equal(new Vector3(-6.25f, 0.75f, 1.25f), twin.transform.position);
		Assert.True(extra.isDormant);
		Assert.False(Particles(extra).emission.enabled);
		Assert.Equal(new Vector3(0, 0, 0), extra.transform.position);

		// Made active by a hub with more streams, dormant again, then active again: it runs each time.
		foreach (GameObject hub in new[] { more, ctrl.startHUB, more })
		{
			SceneCtrl.activeHUB = hub;
			Scene.Run(3);
		}
		Assert.False(extra.isDormant);
		Assert.True(Particles(extra).emission.enabled);
		Assert.Equal(new Vector3(-2, 2, -2), extra.transform.position);
	}

	[Fact]
	public void SwitchingStreamsOffRewindsToTheFirstRow()
	{
		StreamScene(Scene.StreamsCsv);
		CSV_StreamLineRenderer stream = Stream(0);
		Play(0);
		// Five frames put stream 0 on row 2.
		Scene.Run(5);
		Assert.Equal(new Vector3(-15, 2, -3), stream.transform.position);

		// Switching the vis button off clears streamsActive, stops emission, resets the row index
		// to 0 and puts the stream back on its first point.
		SceneCtrl.activeVisButton.GetComponent<MenuButton>().isActive = false;
		Scene.Run();
		Assert.False(SceneCtrl.streamsActive || Particles(stream).emission.enabled);
		Assert.Equal((0, new Vector3(-10, 1, -2)), (stream.rowNumber, stream.transform.position));
		SceneCtrl.activeVisButton.GetComponent<MenuButton>().isActive = true;
		// Once the button is back on, three frames reach row 1 again.
		Scene.Run(3);
		Assert.Equal(new Vector3(-12.5f, 1.5f, -2.5f), stream.transform.position);
	}
}
