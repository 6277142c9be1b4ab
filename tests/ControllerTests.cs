// Controller2D's rules, on boxes of its own: stops at what its mask holds, passes the rest.
using UnityEngine;
using Xunit;

public class ControllerTests
{
    [Fact]
    public void StopsAtBoxesOnItsMaskAndSetsTheSides()
    {
        // Both are filled in by the builder passed to Register, and the test reads them only after
        // Boot has run it.
        Controller2D body = null;
        BoxCollider2D wall = null;
        Engine.Register("Boxes", () =>
        {
            Scenes.Box(Scenes.Make("Ground", 0, -1, layer: Scenes.Ground), 30, 2, false);
            Scenes.Box(Scenes.Make("Ceiling", 0, 4, layer: Scenes.Ground), 30, 1, false);
            wall = Scenes.Box(Scenes.Make("Wall", 3, 1, layer: 10), 1, 2, false);
            Scenes.Box(Scenes.Make("Passed", -3, 1, layer: 11), 1, 2, false);
            var made = Scenes.Make("Body", 0, 2);
            Scenes.Box(made, 1, 1, false);
            // The mask holds the Ground layer and layer 10, so Wall blocks the body but Passed, on
            // layer 11, does not.
            body = Scenes.Set(made.AddComponent<Controller2D>(), ("collisionMask", (LayerMask)(1 << Scenes.Ground | 1 << 10)));
        });
        Engine.Boot("Boxes");

        // Ground is 2 tall at y = -1, so its top is at 0, and a 1-unit body moving down from y = 2
        // stops with its centre half a unit above that, at 0.5.
        body.Move(new Vector3(0, -5));
        Assert.Equal(0.5f, body.transform.position.y, 2);
        Assert.True(body.Collisions.below);

        // Wall is 1 wide at x = 3, so its face is at 2.5 and the body's centre stops at 2.
        body.Move(new Vector3(5, 0));
        Assert.Equal(2, body.transform.position.x, 2);
        Assert.True(body.Collisions.right && body.Collisions.below);
        Assert.Same(wall, body.HitCollider);
        body.Move(new Vector3(0, 0)); // a still body keeps touching what it faces and stands on
        Assert.True(body.Collisions.right && body.Collisions.below);

        // The body covers the full 10 units from x = 2 to -8, through the layer-11 box.
        body.Move(new Vector3(-10, 0));
        Assert.Equal(-8, body.transform.position.x, 2);
        Assert.False(body.Collisions.left);

        // Ceiling's underside is at 4 - 0.5 = 3.5, so the centre stops at 3, short of the 0.5 + 5
        // it asked for.
        body.Move(new Vector3(0, 5));
        Assert.Equal(3, body.transform.position.y, 2);
        Assert.True(body.Collisions.above);
    }
}
