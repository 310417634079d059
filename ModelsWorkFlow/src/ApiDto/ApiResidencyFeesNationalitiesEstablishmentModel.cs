/*
 * Three lists returned together in one response: residence types, nationalities and
 * establishments, each loaded as its own navigation list.
 */
using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    public class ApiResidencyFeesNationalitiesEstablishmentModel
    {
        public List<ResidenceTypeModel> ResidenceTypesNavigation { get; set; }
        public List<NationalityModel> NationalityNavigation { get; set; }
        public List<EstablishmentModel> EstablishmentNavigation { get; set; }
    }
}
