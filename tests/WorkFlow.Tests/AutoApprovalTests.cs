/*
 * Checks the AutoMapper configuration from WorkFlowAutoMapperConfig in the two directions the
 * workflow uses: a stored signature row to its model, and a request model with its child lists to
 * the entity. The static constructor sets up the static Mapper once for this class before either
 * test runs, so both facts share that one global configuration.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using BLL.WorkFlow;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using Xunit;

namespace WorkFlow.Tests
{
    /// <summary>
    /// The automatic approval of overdue signatures maps each stamped signature row to its model
    /// before signing it, and a new request is mapped to its rows before they are staged.
    /// </summary>
    public class AutoApprovalTests
    {
        /// <summary>
        /// Mapper is static and shared by the whole process, so Reset first clears any
        /// configuration another class installed, and Initialize then starts from the workflow
        /// profile alone.
        /// </summary>
        static AutoApprovalTests()
        {
            Mapper.Reset();
            Mapper.Initialize(cfg => WorkFlowAutoMapperConfig.Configure(cfg));
        }

        [Fact]
        public void StampedSignatureKeepsItsDecisionWhenMappedForSigning()
        {
            // Each field gets a value distinct from the others (41, 7, 3, 2), so an assert that
            // passed the wrong field through would fail.
            var signature = new WF_MasterRequestsSignature
            {
                MasterRequestSignatureCode = 41,
                MasterRequestCode = 7,
                UserCode = 3,
                StepNumber = 2,
                Approved = 1,
                Turn = 1,
                SignatureComment = "Approved by the system",
                SignatureDate = new DateTime(2024, 3, 15, 8, 30, 0),
                SignatureTime = "08:30:00",
                SignatureDateHijri = "1445/09/05"
            };

            // The stamped decision (Approved = 1, Turn = 1) and the three text fields must come
            // through unchanged; the SignatureDate value is set on the row but not asserted.
            var model = Mapper.Map<WF_MasterRequestsSignature, MasterRequestsSignatureModel>(signature);

            Assert.Equal(41, model.MasterRequestSignatureCode);
            Assert.Equal(3, model.UserCode);
            Assert.Equal(2, model.StepNumber);
            Assert.Equal(1, model.Approved);
            Assert.Equal(1, model.Turn);
            Assert.Equal("Approved by the system", model.SignatureComment);
            Assert.Equal("08:30:00", model.SignatureTime);
            Assert.Equal("1445/09/05", model.SignatureDateHijri);
        }

        [Fact]
        public void NewRequestCarriesItsConditionsAndFilesIntoTheEntity()
        {
            var request = new MasterRequestsModel
            {
                RequestTypeCode = 19,
                TrackCode = 4,
                EmployeeCode = 1001,
                WF_MasterRequestsCondition = new List<MasterRequestsConditionModel> { new MasterRequestsConditionModel { PositionConditionCode = 9 } },
                WF_MasterRequestsFiles = new List<MasterRequestsFileModel> { new MasterRequestsFileModel { FileName = "contract.pdf" } }
            };

            // Assert.Single on each collection shows that the one condition and the one file in
            // the model lists reach the entity's collections and are not dropped.
            var entity = Mapper.Map<MasterRequestsModel, WF_MasterRequests>(request);

            Assert.Equal(19, entity.RequestTypeCode);
            Assert.Equal(1001, entity.EmployeeCode);
            Assert.Single(entity.WF_MasterRequestsCondition);
            Assert.Single(entity.WF_MasterRequestsFiles);
        }
    }
}
