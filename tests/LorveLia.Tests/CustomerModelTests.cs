/*
 * Checks that CustomerModel walks a customer's fireplaces with a cursor and builds each
 * fireplace's MRU fields from that fireplace's own address when it has one, and from the
 * customer's address otherwise.
 */
using System.Collections.Generic;
using LorveLia.Core;
using LorveLia.Core.Model;
using Xunit;

namespace LorveLia.Tests
{
    public class CustomerModelTests
    {
        /// <summary>
        /// This fixture is shared with other tests. Fireplace 1 has no address of its own, while
        /// fireplace 2 has a different one.
        /// </summary>
        internal static CustomerType Customer()
        {
            return new CustomerType
            {
                CustomerId = "K1",
                Address = new AddressType { Name = "Meier", Street = "Hauptstr. 1", Postcode = "12345", City = "Berlin" },
                Fireplace = new List<FireplaceType>
                {
                    new FireplaceType { FireplaceNumber = "1" },
                    new FireplaceType { FireplaceNumber = "2", Address = new AddressType { Name = "Ferienhaus", Street = "Seeweg 2", Postcode = "54321", City = "Waren" } }
                }
            };
        }

        [Fact]
        public void MruValues_FollowTheFireplaceCursor()
        {
            var model = new CustomerModel(Customer());

            // The id is CustomerId@FireplaceNumber. The city line is Postcode, a space, then City.
            // Fireplace 1 falls back to the customer's address.
            Assert.Equal(new[] { "K1@1", "Meier", "Hauptstr. 1", "12345 Berlin" },
                new[] { model.MRU_ANLAGE_ID, model.MRU_ANLAGE_NAME, model.MRU_ANLAGE_STREET, model.MRU_ANLAGE_CITY });

            // Once the cursor reaches fireplace 2, all four fields switch to that fireplace's own
            // address.
            model.MoveNextFireplace();
            Assert.Equal(new[] { "K1@2", "Ferienhaus", "Seeweg 2", "54321 Waren" },
                new[] { model.MRU_ANLAGE_ID, model.MRU_ANLAGE_NAME, model.MRU_ANLAGE_STREET, model.MRU_ANLAGE_CITY });

            // Moving past the last fireplace leaves no current fireplace.
            model.MoveNextFireplace();
            Assert.Null(model.CurrentFireplace);
        }

        [Fact]
        public void FireplaceMruId_NamesEachFireplaceByItsOwnAddress()
        {
            var model = new CustomerModel(Customer());
            // The cursor is moved past the end first, yet FireplaceMruId still lists every
            // fireplace, so it does not depend on the cursor.
            model.MoveNextFireplace();
            model.MoveNextFireplace();

            var nl = System.Environment.NewLine;
            // Each entry joins id, name, street and city with Environment.NewLine.
            Assert.Equal(new[] { "K1@1" + nl + "Meier" + nl + "Hauptstr. 1" + nl + "12345 Berlin", "K1@2" + nl + "Ferienhaus" + nl + "Seeweg 2" + nl + "54321 Waren" },
                model.FireplaceMruId);
        }
    }
}
