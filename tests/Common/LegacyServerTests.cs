/*
 * Tests of the older server's ChatQueue status image, which is chosen from four byte arrays
 * according to the state of the queue's signed-in operators. SignedInOperator runs the steps that
 * make an operator count for a queue. The tests then change the operator's availability or queue
 * state and check, by reference, which array the queue returns.
 */
using FenvaLio.SightMax;
using Xunit;

namespace SightMax.Tests
{
    public class LegacyServerTests
    {
        /// <summary>
        /// Assert.Same compares references, so only the four distinct arrays matter here, not their
        /// contents.
        /// </summary>
        static readonly byte[] OnlineImage = { 1 }, AwayImage = { 2 }, BackInFiveImage = { 3 }, LunchImage = { 4 };

        static Operator SignedInOperator(ChatQueue queue)
        {
            Operator op = new Operator(5, true, 1, "Acme", false, "ann");
            op.AddQueueSC(1, queue.QueueID, false, false);
            queue.AddOperator(1, op);
            op.Availability = OperatorAvailability.Online;
            op.UpdateOperatorActiveQueueSCStatus(1, queue.QueueID, true);
            return op;
        }

        [Fact]
        public void QueueImageFollowsItsOperatorsAvailability()
        {
            ChatQueue queue = new ChatQueue(new Site(1, "Shop", 1, "Acme", true), 7, "Sales", "sales@x", ACDType.RingAll,
                OnlineImage, AwayImage, BackInFiveImage, LunchImage, "");
            // With no operators, the queue shows the away image.
            Assert.Same(AwayImage, queue.StatusImage);
            Operator op = SignedInOperator(queue);
            Assert.Same(OnlineImage, queue.StatusImage);
            op.Availability = OperatorAvailability.OutForLunch;
            Assert.Same(LunchImage, queue.StatusImage);
            // Once the operator is marked inactive in queue 7, the queue falls back to away, even
            // though the operator is still out for lunch.
            op.UpdateOperatorActiveQueueSCStatus(1, 7, false);
            Assert.Same(AwayImage, queue.StatusImage);
        }

        [Fact]
        public void RemovingAnOperatorWhoIsBackInFiveClearsTheQueueImage()
        {
            ChatQueue queue = new ChatQueue(new Site(1, "Shop", 1, "Acme", true), 7, "Sales", "sales@x", ACDType.RingAll,
                OnlineImage, AwayImage, BackInFiveImage, LunchImage, "");
            Operator op = SignedInOperator(queue);
            op.Availability = OperatorAvailability.BackInFive;
            Assert.Same(BackInFiveImage, queue.StatusImage);
            // Removing the operator leaves no one to show BackInFive, so the queue reverts to the
            // away image.
            queue.RemoveOperator(1, op);
            Assert.Same(AwayImage, queue.StatusImage);
        }

        [Fact]
        public void QueueMadeWithoutImagesStillCountsItsOperators()
        {
            // This constructor takes no images, yet the queue still counts its signed-in
            // operators.
            ChatQueue queue = new ChatQueue(new Site(1, "Shop", 1, "Acme", true), 7, "Sales", ACDType.RingAll, "");
            SignedInOperator(queue);
            Assert.Equal(1, queue.OperatorsOnline);
        }
    }
}
