/*
 * Checks small scene scripts and the off-screen indicator maths. Each test builds objects in a
 * fresh scene, sets their public fields, steps the engine in frames of 1/16 s and compares
 * positions within a small tolerance. The expected screen numbers follow from a screen centre of
 * (400, 300), where a point 10 units in front of the camera moves 60 pixels per world unit.
 */
using BrataVel.OffScreenIndicator;
using UnityEngine;
using Xunit;

public class SceneScriptTests : World
{
    [Fact]
    public void Cam_moves_cameraSpeed_of_the_way_to_the_player_plus_offset_each_frame()
    {
        var camera = Add<Camera>();
        var follow = camera.gameObject.AddComponent<Cam>();
        follow.cam = camera;
        follow.plr = new GameObject("Player");
        follow.plr.transform.position = new Vector3(10, 0, 0);
        follow.cameraOffset = new Vector3(0, 0, -10);
        Engine.Step(1 / 16f);
        // The target is (10, 0, -10), and each step covers a tenth of the remaining gap: from the
        // origin to (1, 0, -1), then 0.9 more to (1.9, 0, -1.9).
        Near(new Vector3(1, 0, -1), camera.transform.position);
        Engine.Step(1 / 16f);
        Near(new Vector3(1.9f, 0, -1.9f), camera.transform.position);
    }

    [Fact]
    public void MenuCam_aims_halfway_to_the_mouse_within_threshold_of_the_player()
    {
        var camera = Add<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var menuCam = camera.gameObject.AddComponent<MenuCam>();
        menuCam.cam = camera;
        menuCam.player = new GameObject("Player").transform;
        menuCam.threshold = 3;
        // The mouse is at world (2, 7): halfway is (1, 3.5), and y is kept to 3.
        Input.mousePosition = new Vector3(520, 720, 0);
        Engine.Step(1 / 16f);
        // In this single step the camera covers only 3% of the way to the aim point (1, 3, -5).
        Near(Vector3.Lerp(new Vector3(0, 0, -10), new Vector3(1, 3, -5), 0.03f), camera.transform.position);
    }

    [Fact]
    public void Cursor_hides_the_system_pointer_and_sits_at_the_mouse_with_z_0()
    {
        Add<Camera>("Main Camera", "MainCamera").transform.position = new Vector3(1, 1, -10);
        var cursor = Add<CursorMain>();
        Cursor.visible = true;
        Input.mousePosition = new Vector3(460, 360, 0);
        Engine.Step(1 / 16f);
        Assert.False(Cursor.visible);
        // The mouse at (460, 360) is 60 pixels right of and above the centre, which is one world
        // unit at depth 10, so the cursor lands one unit from the camera at (2, 2).
        Near(new Vector3(2, 2, 0), cursor.transform.position);
    }

    [Fact]
    public void Destroy_removes_its_object_after_delay()
    {
        Add<Destroy>("Doomed", "doomed").delay = 1;
        Play(1);
        // The object is still present after exactly 16 frames and is removed on the seventeenth.
        Assert.Single(Tagged("doomed"));
        Play(0.0625f);
        Assert.Empty(Tagged("doomed"));
    }

    [Fact]
    public void Spn_turns_100_degrees_a_second_about_z()
    {
        var spinner = Add<Spn>();
        Play(1);
        // Turning up (0, 1) by 100 degrees anticlockwise gives (-sin 100°, cos 100°).
        Near(new Vector3(-Mathf.Sin(100 * Mathf.PI / 180), Mathf.Cos(100 * Mathf.PI / 180), 0), spinner.transform.up);
    }

    [Fact]
    public void Screen_position_comes_through_the_camera_and_is_visible_only_inside_and_in_front()
    {
        var camera = Add<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Near(new Vector3(460, 360, 10), OffScreenIndicatorCore.GetScreenPosition(camera, new Vector3(1, 1, 0)));
        Assert.True(OffScreenIndicatorCore.IsTargetVisible(new Vector3(400, 300, 10)));
        // x 800 is outside the screen, and a negative z is behind the camera.
        Assert.False(OffScreenIndicatorCore.IsTargetVisible(new Vector3(800, 300, 10)));
        Assert.False(OffScreenIndicatorCore.IsTargetVisible(new Vector3(400, 300, -1)));
    }

    [Theory]
    [InlineData(200, 100, 1, 800, 500)]
    [InlineData(-200, -100, 1, 0, 100)]
    [InlineData(100, 200, 1, 550, 600)]
    [InlineData(-100, -200, 1, 250, 0)]
    [InlineData(-200, -100, -1, 800, 500)]
    public void Arrow_is_clamped_to_the_edge_toward_the_target_and_flipped_behind_the_camera(float x, float y, float z, float edgeX, float edgeY)
    {
        var centre = new Vector3(400, 300, 0);
        var position = centre + new Vector3(x, y, z);
        float angle = 0;
        // Worked cases: (200, 100) is scaled by 2 to reach the 400-pixel half-width, giving (800,
        // 500), and (100, 200) is scaled by 1.5 for the 300-pixel half-height, giving (550, 600).
        // A point behind the camera (z -1) has its offset flipped before clamping.
        OffScreenIndicatorCore.GetArrowIndicatorPositionAndAngle(ref position, ref angle, centre, centre);
        Near(new Vector3(edgeX, edgeY, 0), position);
        // The angle is measured from the centre to the clamped point.
        Assert.Equal(Mathf.Atan2(edgeY - 300, edgeX - 400), angle, 4);
    }
}
