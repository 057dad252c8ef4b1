// One short test a job of ../shared/jobs.md, played through the example's levels and commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class Jobs : Game
{
    [Fact]
    public void J1_StartLoadsTheNearestBirdOntoTheSeat()
    {
        Start();
        Do("wait 0.5");
        Assert.Contains(sounds, s => s == "鸟群叫" || s == "开局鸟叫");
        Assert.False(Center.prepare);
        Do("wait 1");
        GameObject bird = Center.弹弓.Bird;
        Assert.Equal("红鸟", bird.name);
        Assert.Equal(Find("放鸟点").transform.position, bird.transform.position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, bird.GetComponent<Rigidbody2D>().constraints);
        Assert.True(Center.prepare);
        Assert.Equal(Center.弹弓.RightPoint.GetPosition(1), Center.弹弓.LeftPoint.GetPosition(1));
    }
}
