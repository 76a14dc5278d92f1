using UnityEngine;
using Xunit;

public class SmokeTest : EngineTest
{
    class Counter : MonoBehaviour
    {
        public int awake, start, update;
        void Awake() { awake++; }
        void Start() { start++; }
        void Update() { update++; }
    }

    [Fact]
    public void Frames()
    {
        GameObject root = SceneRoot();
        Counter c = Add<Counter>(root, "c");
        Assert.Equal(0, c.awake);
        root.SetActive(true);
        EngineHost.Run(3);
        Assert.Equal(1, c.awake);
        Assert.Equal(1, c.start);
        Assert.Equal(3, c.update);
    }
}
