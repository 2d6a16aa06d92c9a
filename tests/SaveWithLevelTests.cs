/*
 * Tests the crate's save helpers from the example level: building a LevelObject, applying a
 * SaveTransform, switching its Rigidbody off and on, carrying it as a passenger and delayed
 * removal, plus that the lamp has a Light.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace FossilHunters.Tests
{
    public class SaveWithLevelTests : SceneTest
    {
        /// <summary>
        /// In the elevator the saved position is (1,0,0) where the world case gives (1,5,0); only
        /// the empty path must write an error naming the crate.
        /// </summary>
        [Theory]
        [InlineData("Props/Crate", false, "{\"x\":1,\"y\":5,\"z\":0}")]
        [InlineData("", true, "{\"x\":1,\"y\":0,\"z\":0}")]
        public void ToLevelObjectSavesWorldOrElevatorValuesAndLogsAnEmptyPath(string path, bool inElevator, string position)
        {
            level.crate.resourcePath = path;
            level.crate.inElevator = inElevator;
            level.crate.transform.localScale = new Vector3(2, 2, 2);
            // Console.Error is swapped for a StringWriter to catch the logged error and put back
            // before the asserts.
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            LevelObject saved = level.crate.ToLevelObject();
            Console.SetError(console);

            Assert.Equal((path, ""), (saved.assetName, saved.detailedData));
            Assert.Equal(path == "", errors.ToString().Contains("Crate"));
            Assert.Equal("{\"position\":" + position + ",\"rotation\":{\"x\":0,\"y\":0,\"z\":0,\"w\":1},\"scale\":{\"x\":2,\"y\":2,\"z\":2}}", saved.transformData);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ApplyToWritesWorldOrLocalValues(bool localSpace)
        {
            Transform target = level.crate.transform;
            Quaternion turn = Quaternion.Euler(0, 90, 0);

            new SaveTransform(new Vector3(4, 5, 6), turn, Vector3.one).ApplyTo(target, localSpace);

            // Only the position depends on localSpace; rotation is checked in world terms and
            // scale as local in both cases.
            Assert.Equal(new Vector3(4, 5, 6), localSpace ? target.localPosition : target.position);
            Assert.Equal((turn, Vector3.one), (target.rotation, target.localScale));
        }

        [Fact]
        public void RigidbodyOffKeepsItsSettingsForOn()
        {
            level.crate.GetComponent<Rigidbody>().useGravity = false;

            // Turning the body off removes the component; turning it on builds a new one that
            // keeps mass 4 and the disabled gravity.
            level.crate.SetRigidbodyActive(false);
            Assert.Null(level.crate.GetComponent<Rigidbody>());
            level.crate.SetRigidbodyActive(true);
            Rigidbody body = level.crate.GetComponent<Rigidbody>();
            Assert.Equal((4f, false, false), (body.mass, body.useGravity, body.isKinematic));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RidingMakesAMovingBodyKinematicUntilItLeaves(bool kinematicBefore)
        {
            Rigidbody body = level.crate.GetComponent<Rigidbody>();
            body.isKinematic = kinematicBefore;

            // Whatever isKinematic was before riding is restored when the crate leaves.
            level.crate.IsPassenger(true);
            Assert.True(body.isKinematic);
            level.crate.IsPassenger(false);
            Assert.Equal(kinematicBefore, body.isKinematic);
        }

        [Fact]
        public void DestroyThisRemovesAfterOneSecond()
        {
            level.crate.DestroyThis();

            // The crate survives 31 steps and is gone after the 32nd.
            Engine.Steps(31);
            Assert.True(level.crate.gameObject);
            Engine.Step();
            Assert.False(level.crate.gameObject);
        }

        [Fact]
        public void SaveLightComesWithItsLight()
        {
            Assert.NotNull(level.lamp.GetComponent<Light>());
        }
    }
}
