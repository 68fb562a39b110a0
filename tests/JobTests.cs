using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the example's level and plays lines of input through its own loop.
public class JobTests {
	StringWriter heard = new StringWriter();

	public JobTests () {
		Console.SetOut(heard);
		Time.timeScale = 1f;
		Level.Build();
	}

	static GameObject Get (string name) => Engine.objects.Last(o => o.name == name);
	static characterController Player => Get("player").GetComponent<characterController>();

	void Play (params string[] lines) {
		foreach (string line in lines) {
			Level.Run(line);
		}
	}

	[Fact]
	public void Run () {
		Play("20 right");
		Assert.True(Get("player").transform.position.x > 3f);
		Assert.Equal(4f, Get("player").GetComponent<Rigidbody2D>().gravityScale);
		Play("left");
		Assert.Equal(-1f, Get("player").transform.localScale.x);
	}
}
