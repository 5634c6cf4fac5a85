/*
 * Builds small scenes of prefab blocks and generator components under scene index 9, or loads the
 * shipped scene 3, then reads back where the "(Clone)" copies stand to check each generator's
 * layout. Positions are compared after rounding to the thousandth through V, because grid steps
 * such as 0.155 and 0.15 give float products that are not exact. Most layout tests use a grid of
 * 0.155 across and 0.15 up per cell, so a block in column 2, row 4 stands at (0.31, 0.6). Fields
 * are set by name through Make before the first frame. Some tests edit a generator's data
 * afterwards and play more frames to see the rebuild.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using example;
using generator;

namespace tests
{
    /// <summary>Jobs 20-27: the level and structure generators, blocks, animations and UI helpers.</summary>
    public class BuildTests : Game
    {
        /// <summary>Makes a scene of the given objects and runs its first frame.</summary>
        static void Build(Action make)
        {
            // Each call registers index 9 again with the new make action before loading it, so one
            // test can build several scenes in turn.
            Engine.RegisterScene(9, make);
            Load(9);
        }

        /// <summary>
        /// Gives the block a sprite named after it and makes it a prefab the generators can copy;
        /// At finds those copies by the name plus "(Clone)".
        /// </summary>
        static GameObject Block(string name)
        {
            var g = new GameObject(name);
            g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
            return Engine.Prefab(g);
        }

        /// <summary>
        /// Each (field, value) pair is set on the new component by field name through Scenes.Set;
        /// inside Build's action this happens before any frame runs.
        /// </summary>
        static T Make<T>(string name, params (string, object)[] fields) where T : Component
        {
            var c = new GameObject(name).AddComponent<T>();
            foreach ((string field, object value) in fields) Scenes.Set(c, field, value);
            return c;
        }

        /// <summary>
        /// Rounds to three decimals, so that 499 * 0.155f, which float arithmetic does not give as
        /// exactly 77.345, compares equal to the expected position.
        /// </summary>
        static Vector3 V(float x, float y) => new Vector3((float)Math.Round(x, 3), (float)Math.Round(y, 3));

        /// <summary>Where the copies of a block stand, to the thousandth.</summary>
        static Vector3[] At(string name) => Engine.Objects.Where(g => g.name == name + "(Clone)").Select(g => V(g.transform.position.x, g.transform.position.y)).ToArray();

        /// <summary>
        /// Each sprite keeps the default 0.16 by 0.16 size and differs only by name, so tests tell
        /// frames and blocks apart by sprite name.
        /// </summary>
        static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

        [Fact]
        public void LevelIsBuiltFromTheShippedText()
        {
            // Scene 3 reads its layout from the shipped level text; expected cells such as the
            // right corner at column 499, row 2 are converted with the 0.155 by 0.15 grid.
            Load(3);
            Assert.Equal(498, At("street topCenter").Length);
            Assert.Single(At("street leftCorner"));
            Assert.Equal(V(499 * 0.155f, 2 * 0.15f), At("street rightCorner")[0]);
            Assert.Equal(10, At("ledge middle").Length);
            Assert.Equal(new[] { V(140 * 0.155f, 8 * 0.15f) }, At("ledge leftSide"));
            Assert.Equal(V(140 * 0.155f, 9 * 0.15f), At("ledge leftCorner")[0]);
        }

        [Fact]
        public void TextfileHelpersCountEntriesAndDropRepeats()
        {
            Build(() => Make<TextfileToData>("reader", ("noOfColumns", 3)));
            var reader = Get<TextfileToData>("reader");
            // Seven quoted values with three columns count as three entries, as the assertion
            // expects; removeDuplicates drops the empty string and the second "A", keeping
            // first-seen order.
            Assert.Equal(3, reader.getNoOfEntries(string.Concat(Enumerable.Repeat("'a' ", 7))));
            Assert.Equal(new[] { "A", "B" }, reader.removeDuplicates(new[] { "A", "", "B", "A" }));
        }

        [Fact]
        public void StructureAndRoofAreBuiltFromText()
        {
            // Going by the expected cells, the tower text gives six bricks including column 2, row
            // 4, and the roof text starts at column 0, row 5 (0.75 up), stepping one column and
            // one row per tile for three tiles.
            Resources.Register("tower", new TextAsset("'brick' '1' '2' '2' '3'"));
            Resources.Register("roof", new TextAsset("'tile' '0' '5' '1' '1' '3'"));
            Build(() =>
            {
                var blocks = new[] { Block("brick"), Block("tile") };
                Make<TextToStructure>("tower", ("txtName", "tower"), ("noOfColumns", 5), ("blocks", blocks));
                Make<TextToRoof>("roof", ("txtName", "roof"), ("noOfColumns", 6), ("blocks", blocks));
            });
            Assert.Equal(6, At("brick").Length);
            Assert.Contains(V(2 * 0.155f, 4 * 0.15f), At("brick"));
            Assert.Equal(new[] { V(0, 0.75f), V(0.155f, 0.9f), V(0.31f, 1.05f) }, At("tile"));
            // Decimal steps read the same on a machine whose culture writes a decimal comma.
            CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
            // With ',' as decimal and '.' as group separator, a parse that follows the current
            // culture would not give one half for "0.5", so the expected half-column steps show
            // the roof reads its numbers independently of the culture.
            CultureInfo.CurrentCulture = comma;
            try
            {
                // Same roof with a fourth value of 0.5: x goes 0, 0.0775, 0.155, half the 0.155
                // column width per tile.
                Resources.Register("roof", new TextAsset("'tile' '0' '5' '0.5' '1' '3'"));
                Build(() => Make<TextToRoof>("roof", ("txtName", "roof"), ("noOfColumns", 6), ("blocks", new[] { Block("tile") })));
                Assert.Equal(new[] { V(0, 0.75f), V(0.0775f, 0.9f), V(0.155f, 1.05f) }, At("tile"));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the comma culture in
                // place for later tests on the thread.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GroundGeneratorBuildsRunsWithEndsAndRebuildsOnChange()
        {
            Build(() => Make<GroundGenerator>("ground", ("chunkWidth", 8), ("left", Block("l")), ("middle", Block("m")), ("right", Block("r")),
                ("lBottom", Block("lb")), ("mBottom", Block("mb")), ("rBottom", Block("rb"))));
            // Field returns the generator's own array, so setting cells in it changes what the
            // generator sees without building a new scene.
            var ground = (bool[])Field(Get<GroundGenerator>("ground"), "ground");
            for (int i = 2; i < 6; i++) ground[i] = true;
            Play(10);
            // Cells 2 to 5 form one run: the left piece tops cell 2 at (0.31, 0.15), the bottom
            // row has middle pieces for cells 3 and 4, and the bottom right piece sits at cell 5,
            // x = 5 * 0.155 = 0.775.
            Assert.Equal(new[] { V(0.31f, 0.15f) }, At("l"));
            Assert.Equal(2, At("mb").Length);
            Assert.Equal(new[] { V(0.775f, 0) }, At("rb"));
            // Cell 7 stands apart from the run ending at cell 5, so a second left piece is
            // expected, with twelve copies in all after the rebuild.
            ground[7] = true;
            Play(10);
            Assert.Equal(2, At("l").Length);
            Assert.Equal(12, Engine.Objects.Count(g => g.name.EndsWith("(Clone)")));
        }

        [Fact]
        public void PlatformGeneratorFillsColumnsUnderTheHighestBlocks()
        {
            // Builds a chunk of the given width, four rows high, optionally replacing its map with
            // a serialized one, and returns the generator's map object so the test can mark cells
            // in it.
            PlatformMap Platforms(int width, PlatformMap serialized = null)
            {
                Build(() =>
                {
                    var generator = Make<PlatformGenerator>("platforms", ("chunkWidth", width), ("height", 4), ("left", Block("l")), ("middle", Block("m")),
                        ("right", Block("r")), ("lBottom", Block("lb")), ("mBottom", Block("mb")), ("rBottom", Block("rb")));
                    if (serialized != null) Scenes.Set(generator, "map", serialized);
                });
                return (PlatformMap)Field(Get<PlatformGenerator>("platforms"), "map");
            }
            var map = Platforms(3);
            // Rows count from the top: with height 4, a mark in row 2 stands at (4 - 1 - 2) * 0.15
            // = 0.15 and one in row 1 at 0.3, as the expected left pieces show.
            for (int i = 0; i < 3; i++) map.columns[i] = new PlatformColumn { column = new bool[4] };
            map.columns[0].column[2] = map.columns[1].column[1] = map.columns[2].column[2] = true;
            Play(10);
            // A column higher than its left neighbour starts a new run.
            Assert.Equal(new[] { V(0, 0.15f), V(0.155f, 0.3f) }, At("l"));
            Assert.Empty(At("m"));
            Assert.Equal(new[] { V(0.31f, 0.15f) }, At("r"));
            Assert.Equal(2, At("mb").Length);
            // Row 3, below column 0's mark in row 2, has been filled by the generator.
            Assert.True(map.columns[0].column[3]);
            // Two platforms split by an empty column: the top before the gap is a right piece.
            map = Platforms(5);
            // Marks row 1 in every column but column 2, giving runs over columns 0-1 and 3-4.
            for (int i = 0; i < 5; i++) (map.columns[i] = new PlatformColumn { column = new bool[4] }).column[1] = i != 2;
            Play(10);
            Assert.Equal(new[] { V(0, 0.3f), V(0.465f, 0.3f) }, At("l"));
            Assert.Empty(At("m"));
            Assert.Equal(new[] { V(0.155f, 0.3f), V(0.62f, 0.3f) }, At("r"));
            // Columns left empty at the start are polled until a block is marked in them.
            map = Platforms(2);
            Play(10);
            map.columns[1].column[2] = true;
            Play(10);
            Assert.Equal(new[] { V(0.155f, 0.15f) }, At("l"));
            // A map serialized at the chunk's width is built as it is.
            var serialized = new PlatformMap { columns = new[] { new PlatformColumn { column = new bool[4] }, new PlatformColumn { column = new bool[4] } } };
            serialized.columns[0].column[2] = true;
            // Two columns match the chunk width of 2, so the map is kept; its mark in row 2 of
            // column 0 gives the left piece at (0, 0.15).
            Platforms(2, serialized);
            Play(10);
            Assert.Equal(new[] { V(0, 0.15f) }, At("l"));
        }

        [Fact]
        public void StructureGeneratorBuildsRowsUnderAnAreaParent()
        {
            // Row 0 lays three soil blocks from (0, 0); row 1 lays two grass blocks from (1, 1),
            // at 0.155 and 0.31 across and 0.155 up, so this generator steps rows by 0.155 rather
            // than 0.15.
            Build(() => Make<StructureGeneratorCustom>("island", ("name", "Island"), ("len", new[] { 3, 2 }), ("blockNum", new[] { 0, 1 }),
                ("rowsPos", new[] { new Vector2Int(0, 0), new Vector2Int(1, 1) }), ("blocks", new[] { Block("soil"), Block("grass") })));
            Assert.Equal(3, At("soil").Length);
            Assert.Equal(new[] { V(0.155f, 0.155f), V(0.31f, 0.155f) }, At("grass"));
            // The area parent is found by the value given to the name field, "Island".
            var area = Engine.Objects.First(g => g.name == "Island").GetComponent<area.Area>();
            Assert.Equal((1, 1), (area.getWidth(), area.getHeight()));
        }

        [Fact]
        public void HotelGeneratorDrawsBodyAndRoofFromItsCollection()
        {
            Build(() =>
            {
                var style = Make<HotelCollection>("style", ("bodyCorners", new[] { Block("c1"), Block("c2") }),
                    ("bodyEdges", new[] { Block("e1"), Block("e2"), Block("e3"), Block("e4") }), ("bodyCenter", new[] { Block("m") }),
                    ("roofCorners", new[] { Block("r1"), Block("r2") }), ("roofCenter", Block("rc")),
                    ("roofEdges", new[] { Block("s1"), Block("s2"), Block("s3") }), ("window", Block("w")));
                // The hotel takes its pieces from the HotelCollection component passed in its
                // blocks array; a 3 by 2 body with a type 1 roof three rows high is expected to
                // make 13 copies in all.
                Make<HotelGenerator>("hotel", ("bodyWidth", 3), ("bodyHeight", 2), ("roofHeight", 3), ("roofType", 1), ("blocks", new[] { style }));
            });
            Play(10);
            // Body rows: left side, middle, right side, the body's corners on its top row; the roof's sides start above it.
            Assert.Equal(new[] { V(0, 0) }, At("e1"));
            Assert.Equal(2, At("m").Length);
            Assert.Equal(new[] { V(0, 0.3f) }, At("s2"));
            Assert.Equal(new[] { V(0, 0.45f) }, At("r1"));
            Assert.Equal(new[] { V(0.155f, 0.6f) }, At("rc"));
            Assert.Equal(new[] { V(0, 0.15f) }, At("c1"));
            Assert.Equal(13, Engine.Objects.Count(g => g.name.EndsWith("(Clone)")));
        }

        [Fact]
        public void AreaMapTellsWhetherAnAreaIsFree()
        {
            var map = new area.AreaMap(10, 10);
            map.addArea(new area.Area(2, 2, 4, 4));
            // Bounds are inclusive: the two areas share only cell (4, 4), and that is enough for
            // the area to count as taken.
            Assert.False(map.isAreaEmpty(new area.Area(4, 4, 6, 6)));
            Assert.True(map.isAreaEmpty(new area.Area(5, 0, 9, 9)));
            // An area placed from a template of four cells a side covers four cells a side.
            var template = new GameObject("template").AddComponent<area.Area>();
            template.setArea(0, 0, 3, 3);
            // The template spans 0 to 3, so placed at (5, 5) it covers 5 to 8 and takes cell (8,
            // 8).
            map.addArea(new area.Area(5, 5, template.gameObject));
            Assert.False(map.isAreaEmpty(new area.Area(8, 8, 8, 8)));
        }

        [Fact]
        public void BlockGeneratorAndSprite2PlatformBlockMakeTheirBlocks()
        {
            Build(() =>
            {
                Make<BlockGenerator>("blocks", ("spr", Sprites("ground", "platform", "lava")), ("isGround", new[] { true, false, false }),
                    ("isPlatform", new[] { false, true, false }), ("isCollider", new[] { false, false, true }), ("isAnimated", new[] { false, false, true }));
                Make<Sprite2PlatformBlock>("platforms", ("spr", Sprites("plank")));
            });
            // Single fails the test if no object, or more than one, shows the named sprite.
            GameObject With(string sprite) => Engine.Objects.Single(g => g.GetComponent<SpriteRenderer>()?.sprite?.name == sprite);
            // Layer 8 is expected for the ground and for the plank platform, layer 0 for the
            // animated lava.
            Assert.Equal(8, With("ground").layer);
            var platform = With("platform").GetComponent<BoxCollider2D>();
            // The platform collider keeps the sprite's 0.16 width, is 0.04 high and sits 0.06 up,
            // which is half the 0.16 height minus half its own (0.08 - 0.02), so its top meets the
            // sprite's top edge.
            Assert.Equal((0.16f, 0.04f, 0.06f, true), (platform.size.x, platform.size.y, platform.offset.y, platform.usedByEffector));
            Assert.NotNull(With("platform").GetComponent<PlatformEffector2D>());
            Assert.NotNull(With("lava").GetComponent<blocks.AnimatedBlock>());
            Assert.Equal(0, With("lava").layer);
            Assert.Equal(8, With("plank").layer);
            Assert.True(With("plank").GetComponent<BoxCollider2D>().usedByEffector);
        }

        [Fact]
        public void PlayerAnimationsGeneratorBuildsTheTwelveAnimationsInOrder()
        {
            string[] names = { "idle", "run", "jump", "melee1", "melee2", "melee3", "death", "crouch", "damage", "throwing", "flash", "dance" };
            // Each of the twelve fields named in names gets one sprite of the same name.
            Build(() => Make<PlayerAnimationsGenerator>("generator", names.Select(n => (n, (object)Sprites(n))).ToArray()));
            var animations = Engine.Objects.Select(g => g.GetComponent<customAnimator.PlayerAnimations>()).Single(a => a != null);
            var got = new[] { animations.getIdle(), animations.getRun(), animations.getJump(), animations.getMelee(), animations.getDeath(),
                animations.getCrouch(), animations.getDamage(), animations.getThrowing(), animations.getFlash(), animations.getDance() };
            // Ten getters are read back: melee2 and melee3 have none, and getMelee's single frame
            // is melee1; Single also checks that each animation holds exactly one frame.
            Assert.Equal(names.Where(n => n != "melee2" && n != "melee3"), got.Select(a => a.getFrames().Single().name));
            Assert.Equal(0.3f, animations.getMelee().getFrameTime());
        }

        [Fact]
        public void AnimatedBlockStepsThroughItsFrames()
        {
            Build(() =>
            {
                var g = new GameObject("lava");
                g.AddComponent<SpriteRenderer>();
                g.AddComponent<customAnimator.Animation>().setAnimation(Sprites("lava0", "lava1"), 0.1f);
                g.AddComponent<blocks.AnimatedBlock>();
            });
            // At 0.02 s per frame and 0.1 s per sprite, each sprite lasts five frames: after 2
            // frames lava0, after 7 lava1, after 12 the two-sprite cycle has wrapped back to
            // lava0.
            Play(2);
            Assert.Equal("lava0", SpriteOf("lava"));
            Play(5);
            Assert.Equal("lava1", SpriteOf("lava"));
            Play(5);
            Assert.Equal("lava0", SpriteOf("lava"));
        }

        [Fact]
        public void BarPositionsSortedOptionsAndTheSpinningFork()
        {
            Build(() =>
            {
                foreach (int count in new[] { 3, 4 })
                {
                    var options = Enumerable.Range(0, count).Select(i => new GameObject(count + "option" + i)).ToArray();
                    foreach (GameObject option in options) option.AddComponent<SpriteRenderer>().sprite = new Sprite("option");
                    // Two sort screens, with three and four options, share the scene; option names
                    // start with the count so the assertions can tell them apart.
                    Make<ui.SortScreen>("sort", ("gap", 0.04f), ("offset", new[] { 0f, 1f }), ("options", options));
                }
                Make<ui.UIBar>("bar");
                new GameObject("fork").AddComponent<ui.LoadingFork>();
            });
            // An odd count puts its middle option on the offset, an even count its two middle ones around it.
            Assert.Equal(new[] { 1.2f, 1f, 0.8f }, Enumerable.Range(0, 3).Select(i => (float)Math.Round(Obj("3option" + i).transform.position.y, 3)));
            // Options stand 0.2 apart, the 0.16 sprite height plus the 0.04 gap, centred on the
            // offset's y of 1, so four options give 1.3, 1.1, 0.9 and 0.7.
            Assert.Equal(new[] { 1.3f, 1.1f, 0.9f, 0.7f }, Enumerable.Range(0, 4).Select(i => (float)Math.Round(Obj("4option" + i).transform.position.y, 3)));
            var bar = Get<ui.UIBar>("bar");
            // With the 1920 by 1080 screen, bar slots 1 to 3 stand at x = 1920 * (i + 1) / 6, that
            // is 640, 960 and 1280.
            Assert.Equal(new Vector2(640, 1079.84f), bar.getBarPos(1));
            Assert.Equal(new Vector2(960, 1079.84f), bar.getBarPos(2));
            Assert.Equal(new Vector2(1280, 1079.84f), bar.getBarPos(3));
            Play(10);
            // Steps of 10 degrees, each waiting 1/36 s, that is two frames.
            Assert.Equal(60.0, Angle("fork"), 0);
        }
    }
}
