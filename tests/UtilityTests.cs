/*
 * The utilities that callers can use as they are: CsvParser, Cloner.DeepCopy and Singleton<T>.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// Not a GameTest, so there is no prefs file or scene setup here.
/// </summary>
public class UtilityTests
{
    [Fact]
    public void CsvParserSplitsFieldsOutsideQuotes()
    {
        // Quoted commas and newlines stay inside their field, and an empty middle field is kept. A
        // trailing comma adds no empty field, and a newline outside quotes splits like a comma.
        Assert.Equal(new[] { "a", "b,c", "d" }, new CsvParser("a,\"b,c\",d").ToArray());
        Assert.Equal(new[] { "a", "", "b" }, new CsvParser("a,,b").ToArray());
        Assert.Equal(new[] { "a", "b" }, new CsvParser("a,b,").ToArray());
        Assert.Equal(new[] { "a", "b", "c", "d\ne" }, new CsvParser("a,b\nc,\"d\ne\"").ToArray());
    }

    /// <summary>
    /// tag is private to the base class, so reading Tag from a copy shows DeepCopy reaches
    /// base-class private fields.
    /// </summary>
    class Tagged
    {
        int tag;
        public int Tag { get { return tag; } set { tag = value; } }
    }

    class Box : Tagged
    {
        public int[] numbers;
        public Box inner;
        public string label;
    }

    [Fact]
    public void DeepCopySharesNothingWithTheOriginal()
    {
        Box original = new Box { numbers = new[] { 1, 2 }, label = "top", inner = new Box { numbers = new[] { 3 } } };

        Box copy = Cloner.DeepCopy(original);

        Assert.NotSame(original, copy);
        Assert.NotSame(original.numbers, copy.numbers);
        Assert.NotSame(original.inner, copy.inner);
        Assert.NotSame(original.inner.numbers, copy.inner.numbers);
        Assert.Equal(new[] { 1, 2 }, copy.numbers);
        Assert.Equal(new[] { 3 }, copy.inner.numbers);
        Assert.Equal("top", copy.label);
        Assert.Null(copy.inner.inner);
        // A null source throws ArgumentNullException instead of returning null.
        Assert.Throws<ArgumentNullException>(() => Cloner.DeepCopy<Box>(null));

        // A base class's private field is copied, and a back reference points at the copy.
        Box loop = new Box { Tag = 7 };
        // loop and its inner box point at each other, so the copy must keep that cycle among its
        // own objects.
        loop.inner = new Box { inner = loop };
        Box loopCopy = Cloner.DeepCopy(loop);
        Assert.Equal(7, loopCopy.Tag);
        Assert.Same(loopCopy, loopCopy.inner.inner);
    }

    class InScene : MonoBehaviour { }

    class Missing : MonoBehaviour { }

    [Fact]
    public void SingletonFindsTheSceneComponentElseCreatesOneOnce()
    {
        try
        {
            // An InScene component already in the scene is the one Instance returns.
            InScene placed = new GameObject("Placed").AddComponent<InScene>();
            Assert.Same(placed, Singleton<InScene>.Instance);

            // With no Missing in the scene, Instance creates one on a GameObject named after the
            // type, and a second call returns that same component.
            Missing created = Singleton<Missing>.Instance;
            Assert.Same(created, Singleton<Missing>.Instance);
            Assert.Equal(typeof(Missing).ToString(), created.gameObject.name);
        }
        finally
        {
            // Unload runs even when an assert fails, so the GameObjects made here do not remain.
            Player.Unload();
        }
    }
}
