/*
 * Exercises the EC2 wrapper against a live account. Each test builds an AmazonAccount from the
 * AccessID and SecretAccessID settings. It then lists instances or images, looks up the instance
 * the code is running on, or launches instances from one image. The listing tests only print IDs
 * and assert nothing, so they fail only if a call throws.
 */
using Amazon.Services;
using Amazon.Services.EC2;
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Amazon.WebServices.UnitTest
{
    [TestClass]
    public class EC2UnitTest
    {
        [TestMethod]
        public void ListInstances()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            Instance[] instances = Instance.GetInstances(account);
            for (int i = 0; i < instances.Length; i++)
            {
                // Numbering starts at 1, so the first instance prints as "Instance.1: " followed
                // by its Id.
                Console.WriteLine("Instance.{0}: {1}", i + 1, instances[i].Id);
            }
        }

        [TestMethod]
        public void CurrentInstance()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            Instance ins = Instance.GetCurrentInstance(account);
            Assert.IsNotNull(ins, "You are not running on EC2!");
        }

        [TestMethod]
        public void ListFilteredInstances()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            Instance[] instances = Instance.GetInstances(account);
            for (int i = 0; i < instances.Length; i++)
            {
                Console.WriteLine("Instance.{0}: {1}", i + 1, instances[i].Id);
            }
        }

        [TestMethod]
        public void ListImages()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);

            Image[] images = Image.GetImages(account, true);
            for (int i = 0; i < images.Length; i++)
            {
                Console.WriteLine("Image.{0}: {1}", i + 1, images[i].Id);
            }
        }

        [TestMethod]
        public void CreatInstances()
        {
            AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);
            Image[] images = Image.GetImages(account, false);

            for (int i = 0; i < images.Length; i++)
            {
                // Only an image whose Id matches this value, compared case-insensitively, triggers
                // a launch; if no image matches, the test passes without creating anything.
                if (images[i].Id.Equals("ami-4619f92f", StringComparison.OrdinalIgnoreCase))
                {
                    Instance[] instances = Instance.Create(account, images[i].Id, 5);
                    Assert.IsNotNull(instances);
                    // Five instances are requested, and the assert accepts either none or exactly
                    // five, so a partial launch fails the test.
                    Assert.IsTrue(instances.Length == 0 || instances.Length == 5);
                }
            }
        }
    }
}
