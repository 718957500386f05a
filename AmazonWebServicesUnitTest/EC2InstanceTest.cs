/*
 * Launches and destroys EC2 instances through one account built from the settings' credentials,
 * and checks image listing, batch launch, duplication and state queries. LaunchDuplicateAndDestroy
 * uses the first launchable image, so it needs the non-empty list that GetImagesOwnedOrLaunchable
 * asserts. It destroys all four instances it starts, two through the instance method or by id and
 * two at the end.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services;
using Amazon.Services.EC2;

namespace Amazon.WebServices.UnitTest
{
    /// <summary>
    /// Launching and destroying instances on the EC2 stand-in.
    /// </summary>
    [TestClass]
    public class EC2InstanceTest
    {
        private AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

        /// <summary>
        /// The stand-in's account owns no image, but may launch its public ones.
        /// </summary>
        [TestMethod]
        public void GetImagesOwnedOrLaunchable()
        {
            Assert.AreEqual(0, Image.GetImages(this.account, true).Length);
            Assert.IsTrue(Image.GetImages(this.account, false).Length > 0);
        }

        [TestMethod]
        public void LaunchDuplicateAndDestroy()
        {
            Image image = Image.GetImages(this.account, false)[0];
            Instance one = Instance.Create(this.account, image);
            // One single launch and one batch of two gives four instances before any is destroyed.
            Instance[] two = Instance.Create(this.account, image, 2);
            Assert.AreEqual(2, two.Length);
            Instance copy = one.Duplicate();
            Assert.AreEqual(image.Id, copy.ImageId);
            Assert.AreNotEqual(one.Id, copy.Id);
            Assert.AreEqual(2, Instance.GetInstances(this.account, one.Id, copy.Id).Length);

            one.Destroy();
            Instance.Destroy(this.account, copy.Id);
            // Of the four ids only the batch pair should still be Running, returned in the order
            // they were launched.
            Instance[] running = Instance.GetInstances(this.account, InstanceStates.Running, one.Id, copy.Id, two[0].Id, two[1].Id);
            Assert.AreEqual(2, running.Length);
            Assert.AreEqual(two[0], running[0]);
            Assert.AreEqual(two[1], running[1]);
            // A destroyed instance is still returned when asked for by id, now in state
            // Terminated.
            Assert.AreEqual(InstanceStates.Terminated, Instance.GetInstances(this.account, one.Id)[0].State);
            Instance.Destroy(this.account, two[0].Id);
            Instance.Destroy(this.account, two[1].Id);
        }
    }
}
