/*
 * Copies each ServiceInformationV3 DTO into a new ServiceInformationModel with the same Id,
 * Expires and Text, keeping the list order. An empty input list gives an empty result.
 */
using PELVARA.Api.DTO;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Utilities
{
    public static class ServiceInformationTranslator
    {
        public static List<ServiceInformationModel> TranslateDtosIntoAppModels(List<ServiceInformationV3> dtos)
        {
            List<ServiceInformationModel> models = new List<ServiceInformationModel>();
            dtos.ForEach(x =>
            {
                ServiceInformationModel model = new ServiceInformationModel
                {
                    Id = x.Id,
                    Expires = x.Expires,
                    Text = x.Text
                };
                models.Add(model);
            });
            return models;
        }
    }
}
