<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_DGDataview" %>
