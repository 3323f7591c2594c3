/*
 * Gives AusweiseVerfuegbar entities the archivable repository behaviour with int keys, adding
 * nothing.
 */
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Repositories;
public class AusweiseVerfuegbarRepository : RepositoryArchivable<AusweiseVerfuegbarRepository, int, AusweiseVerfuegbar> { }
