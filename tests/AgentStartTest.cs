/*
 * Checks that adding a NativeToolboxAgent renames its object to NativeToolboxAgent, and that a
 * second agent's object cannot then be found under its own name.
 */
using UnityEngine;
using Xunit;

public class AgentStartTest {
	[Fact]
	public void OneAgentPerGameNamedNativeToolboxAgent() {
		GameObject first = new GameObject("First");
		first.AddComponent<NativeToolboxAgent>();
		GameObject second = new GameObject("Second");
		second.AddComponent<NativeToolboxAgent>();

		Assert.Equal("NativeToolboxAgent", first.name);
		Assert.Same(first, GameObject.Find("NativeToolboxAgent"));
		Assert.Null(GameObject.Find("Second"));
	}
}
