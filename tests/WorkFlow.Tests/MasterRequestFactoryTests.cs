using System;
using Models.Base;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Enums;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The request screens build what they post to the workflow back end through the master request's factories:
    /// cancelling a request makes a new Return request pointing back at it, and a request opened for editing
    /// takes its track in the user's language.
    /// </summary>
    public class MasterRequestFactoryTests
    {
        [Fact]
        public void CancellingMakesANewReturnRequestPointingAtTheOriginal()
        {
            var date = new DateTime(2024, 3, 15, 9, 30, 0);
            var model = new ApiMasterRequestsModel { MasterRequestCode = 120, MainType = (int)MasterRequestMainType.Add, CreatedBy = 3 };

            model.CreateFactoryForCancelRequest(120, 55, date, "1445/09/05");

            Assert.Null(model.MasterRequestCode);
            Assert.Equal(120, model.CancelRequestNumber);
            Assert.Equal((int)MasterRequestMainType.Return, model.MainType);
            Assert.Equal(55, model.CreatedBy);
            Assert.Equal(date, model.CreationDate);
        }

        [Fact]
        public void EditingTakesTheTrackNameInTheUsersLanguage()
        {
            var model = new ApiMasterRequestsModel
            {
                TrackCode = 1,
                TrackCodeNavigation = new ApiTrackModel { TrackId = 9, TrackName = "مسار", TrackNameEn = "Main track" }
            };

            model.SetFactoryBeforeEdit(7, new DateTime(2024, 3, 15), "1445/09/05", Languages.English);

            Assert.Equal(9, model.TrackCode);
            Assert.Equal("Main track", model.TrackName);
            Assert.Equal(7, model.ModifiedBy);
        }
    }
}
